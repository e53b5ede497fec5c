using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Cena
{
    static readonly string[] canvases = { "RECOMpensaprimeirologin", "canvas_cadastroingame", "canvas_cadastro", "canvasjacadastrado", "moregames" };
    static readonly string[] botoes = { "btncadastraringame", "ButtonCadastraremail", "ButtonAtualizarperfil" };
    /// <summary>
    /// Shared across Montar calls; each call overwrites every entry, so it always points at the
    /// newest scene's objects.
    /// </summary>
    static readonly Dictionary<string, GameObject> objetos = new Dictionary<string, GameObject>();

    public static cadastrarUsuario Montar()
    {
        GameObject.NovaCena();
        foreach (var nome in canvases)
        {
            objetos[nome] = new GameObject(nome);
            objetos[nome].SetActive(false);
        }
        foreach (var nome in botoes)
        {
            objetos[nome] = new GameObject(nome);
            objetos[nome].AddComponent<Button>();
        }
        new GameObject("LinkActivePeldemex").AddComponent<LinkActivePeldemex>();
        var script = new GameObject("cadastrarUsuario").AddComponent<cadastrarUsuario>();
        foreach (var campo in typeof(cadastrarUsuario).GetFields())
        {
            if (campo.FieldType == typeof(InputField))
            {
                campo.SetValue(script, new GameObject(campo.Name).AddComponent<InputField>());
            }
            else if (campo.FieldType == typeof(GameObject))
            {
                // Every GameObject field must be named after a canvas or button listed above, or
                // this lookup throws KeyNotFoundException.
                campo.SetValue(script, objetos[campo.Name]);
            }
        }
        GameObject.RodarFrame();
        return script;
    }

    public static void Executar(cadastrarUsuario script, string linha)
    {
        // Splits only on the first space: "nomeingame Big Hero" sets the field to "Big Hero", and
        // "moregamesvoid true" calls moregamesvoid(true).
        var partes = linha.Split(' ', 2);
        if (typeof(cadastrarUsuario).GetField(partes[0])?.GetValue(script) is InputField campo)
        {
            campo.text = partes.Length > 1 ? partes[1] : "";
        }
        else
        {
            typeof(cadastrarUsuario).GetMethod(partes[0]).Invoke(script, partes.Length > 1 ? new object[] { bool.Parse(partes[1]) } : null);
        }
        GameObject.RodarFrame();
    }

    public static string Estado(cadastrarUsuario script)
    {
        return "abertos: " + string.Join(" ", canvases.Where(nome => objetos[nome].activeSelf))
            + " | ativos: " + string.Join(" ", botoes.Where(nome => objetos[nome].GetComponent<Button>().interactable))
            + " | finalizado: " + script.finalizado;
    }
}
