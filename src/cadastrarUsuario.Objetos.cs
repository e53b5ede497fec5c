/*
 * Declares the scene objects that Cena wires into the script by name.
 */
using UnityEngine;

public partial class cadastrarUsuario
{
    public GameObject RECOMpensaprimeirologin, canvas_cadastro, canvas_cadastroingame, canvasjacadastrado, btncadastraringame, moregames;
}
