/*
 * Drives a two-step account sign-up and a player-profile sync against a web backend, switching
 * which canvases are shown. The in-game name step checks connectivity and saves the name under the
 * "nome" key. The email step posts the account, then fetches the user id into idteste. Update
 * notices the id, saves it as "id" and creates the player profile with starting stats. PlayerPrefs
 * keys "id", "email" and "nome" carry state between these coroutines and across sessions, and
 * Update enables each submit button only while its fields are long enough.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
using System.Net.NetworkInformation;
using System.Collections.Generic;
using System.Linq;

public partial class cadastrarUsuario : MonoBehaviour
{

    public InputField usuario;
    public InputField senha, resenha, email, reemail, nascimento, nomeingame;
    public string nick;

    /// <summary>
    /// Filled by getperfil with the pieces of the server reply, where element 0 is used as the user
    /// id; it stays empty until then, which is how Update knows to wait.
    /// </summary>
    public string[] idteste;
    public string finalizado;
    public bool Conexao;
    public bool primeiroLogin;
    public bool cadastropessoal = false;
   public bool atualizardados = false;
    
    /// <summary>
    /// Lets Update react to idteste only once; it is cleared before cadastrarPerfil starts so later
    /// frames do not resend the profile.
    /// </summary>
    private bool prefinlizado = true;
    void Start ()
	{
		
		StartCoroutine(abrirCadastro());
	}

   
    IEnumerator abrirCadastro()
    {

     

        // The stored id is checked before the email, so a positive id wins even if an email is
        // also saved. With id "12" the email canvas shows; with id "0" and a saved email every
        // canvas is hidden; with neither, the in-game name canvas shows. The last branch is
        // reached only when the id is not positive, so it runs whenever the email is under 3
        // characters.
        if (int.Parse(PlayerPrefs.GetString("id", "0")) > 0)
        {
            RECOMpensaprimeirologin.SetActive(true);
            canvas_cadastroingame.SetActive(false);
            canvas_cadastro.SetActive(true);
          
            yield return null;
        }
        else
        if (PlayerPrefs.GetString("email").Length >= 3)
        {
            canvas_cadastro.SetActive(false);
            canvas_cadastroingame.SetActive(false);
            RECOMpensaprimeirologin.SetActive(false);
            canvasjacadastrado.SetActive(false);
            yield return null;
        }
        else if (int.Parse(PlayerPrefs.GetString("id", "0")) <= 0)
        {
            RECOMpensaprimeirologin.SetActive(true);
            canvas_cadastroingame.SetActive(true);
            canvas_cadastro.SetActive(false);
               

            yield return null;
        }
    }
    

    void Update()
    {

        if (prefinlizado)
        {
            if (idteste.Length > 0)
            {
                // The id is persisted here because AtualizarPerfil later reads it from
                // PlayerPrefs, while cadastrarPerfil reads idteste[0] directly.
                PlayerPrefs.SetString("id", idteste[0]);
                prefinlizado = false;
                StartCoroutine(cadastrarPerfil());
            }
        }

        // The minimum lengths are 3 for name, birth date and repeated password and 6 for email;
        // the password field itself is not checked. GameObject.Find returns only active objects,
        // so the button is touched only while its canvas is shown.
        if (usuario.text.Length >= 3 && email.text.Length >= 6 && nascimento.text.Length >= 3&&resenha.text.Length>=3)
        {
            if (GameObject.Find("ButtonCadastraremail"))
            {
                GameObject.Find("ButtonCadastraremail").GetComponent<Button>().interactable = true;
            }

        }
        else
        {
            if (GameObject.Find("ButtonCadastraremail"))
            {
                GameObject.Find("ButtonCadastraremail").GetComponent<Button>().interactable = false;
            }
        }
        if (nomeingame.text.Length >= 3)
        {
            if (btncadastraringame)
            {
                btncadastraringame.GetComponent<Button>().interactable = true;
            }

        }
        else
        {
            if (btncadastraringame)
            {
                btncadastraringame.GetComponent<Button>().interactable = false;
            }
        }

    }
    public IEnumerator cadastrarjogador()
    {
        WWWForm Form = new WWWForm();
        Form.AddField("senha", senha.text);
        Form.AddField("email", email.text);
            // Password and email travel in the POST body; name, birth date and today's date go in
            // the query string. The date is unpadded day/month/year, so the 5th of March gives
            // 5/3/ followed by the year.
            WWW enviar = new WWW("https://game-server.example/cadastrarUsuario.php?nome=" + WWW.EscapeURL(usuario.text)
            + "&data=" + System.DateTime.Now.Day + "/" + System.DateTime.Now.Month + "/" +
            System.DateTime.Now.Year + "&nascimento=" + WWW.EscapeURL(nascimento.text) + "&ativo=sim", Form);
        yield return enviar;
            if (enviar.error != null)
            {
                print("Erro: ");
                // Re-enables the button that passarParaPasso2 disabled, so the player can retry; a
                // reply without the success text changes nothing.
                btncadastraringame.GetComponent<Button>().interactable = true;
            }

            else
            {
                if (enviar.text.Contains("Cadastro feito com sucesso"))
                {

                Debug.Log("!feito com sucesso");
                canvas_cadastro.SetActive(false);
                fecharCanvasSave();
                // Saving the email marks the player as registered for abrirCadastro and
                // verificarPrimeiroLogin, and getperfil reads this key next, so it must be set
                // before that coroutine starts.
                PlayerPrefs.SetString("email", email.text);
                StartCoroutine(getperfil());

            }
        }
    }

    public IEnumerator cadastrarPerfil()
    {
        if (GameObject.Find("ButtonCadastraremail"))
        {
            GameObject.Find("ButtonCadastraremail").GetComponent<Button>().interactable = false;
        }
        nick = PlayerPrefs.GetString("nome");
        // The starting stats are fixed in the query; the nick comes from "nome", which
        // VerificaConexaoComIternete saved.
        WWW enviar = new WWW("http://game-server.example/cadastrarJogador.php?id="+idteste[0]+"&nick="+WWW.EscapeURL(nick)+"&level=1&diamantes=3&ouro=100&energia=5&ultimacenavencida=0&herois=1&ativo=sim&iventario=0&doublexp=nao&doublegold=nao");
        Debug.Log(idteste[0] +"   "+nick);
        yield return enviar;
        if (enviar.error != null)
        {
            print("Erro: ");
            Debug.Log("erro"+enviar.error);
            if (GameObject.Find("ButtonCadastraremail"))
            {
                GameObject.Find("ButtonCadastraremail").GetComponent<Button>().interactable = true;
            }

        }

        else
        {
            if (enviar.text.Contains("Cadastro feito com sucesso"))
            {

                Debug.Log("feito com sucesso cadastrod e perfil");
                finalizado = "com sucesso";
                PlayerPrefs.SetString("cadastro", "finalizado"); //passa que o cadastro na outra cena ja esta finalizado


            }
        }
    }

    public IEnumerator getperfil()
    {
        WWWForm Form = new WWWForm();
        Form.AddField("email", PlayerPrefs.GetString("email"));
      
        WWW enviar = new WWW("https://game-server.example/getUsuario.php?opcoes=buscar&id=sim", Form);
       
        yield return enviar;
        if (enviar.error != null)
        {
            print("Erro: ");
           
        }

        else
        {
                // A reply such as "42-x" gives idteste[0] = "42". Split always yields at least one
                // element, so any error-free reply makes Update start the profile step.
                idteste = enviar.text.Split(new[] { "-", "\n" }, StringSplitOptions.None);
                Debug.Log("UsuarioID: " + idteste[0]);

        }
    }
    public void passarParaPasso2()
    {
        
        // Disabled before the request to block a second submission while it is in flight.
        btncadastraringame.GetComponent<Button>().interactable = false;
      
        StartCoroutine(cadastrarjogador());
    }
    public void passarParaPasso1()
    {
        StartCoroutine(VerificaConexaoComIternete());
      
    }

    public void jaCadastrado()
    {
        PlayerPrefs.SetString("jacadastrado", "sim");
        canvas_cadastro.SetActive(false);
        canvas_cadastroingame.SetActive(false);
        RECOMpensaprimeirologin.SetActive(false);
        canvasjacadastrado.SetActive(false);
    }
    public IEnumerator AtualizarPerfil()
    {
        if (GameObject.Find("ButtonAtualizarperfil"))
        {
            GameObject.Find("ButtonAtualizarperfil").GetComponent<Button>().interactable = false;
        }

        string nick = PlayerPrefs.GetString("nome");
        // Values come from local keys, while energy, heroes and the doubling flags are sent as
        // fixed values as in cadastrarPerfil.
        float ouro = PlayerPrefs.GetFloat("dinheiro");
        string level = PlayerPrefs.GetString("level");
        int diamantes = PlayerPrefs.GetInt("diamante");
        string ultimocenavencida = PlayerPrefs.GetString("vip");
        string iventario = PlayerPrefs.GetString("iventario");
        WWW enviar = new WWW("http://game-server.example/updatePerfil.php?id=" + PlayerPrefs.GetString("id") + "&nick=" + WWW.EscapeURL(nick) + "&level=" + level + "&diamantes=" + diamantes + "&ouro=" + ouro + "&energia=5&ultimacenavencida=" + ultimocenavencida + "&herois=1&ativo=sim&iventario=" + iventario + "&doublexp=nao&doublegold=nao");
        yield return enviar;
        if (enviar.error != null)
        {
            print("Erro: ");
            Debug.Log("erro" + enviar.error);
            if (GameObject.Find("ButtonAtualizarperfil"))
            {
                GameObject.Find("ButtonAtualizarperfil").GetComponent<Button>().interactable = true;
            }
        }

        else
        {
            // The success check here matches any reply containing "Cadastro", a looser test than
            // the registration coroutines use.
            if (enviar.text.Contains("Cadastro"))
            {
                RECOMpensaprimeirologin.SetActive(false);
                canvasjacadastrado.SetActive(false);

            }
        }
    }


    public void verificarPrimeiroLogin() {
        Debug.Log("emaiL:" + PlayerPrefs.GetString("email"));

        // An email longer than 1 character counts as registered here, while abrirCadastro requires
        // at least 3.
        if (  PlayerPrefs.GetString("email").Length>1)
        {
            StartCoroutine(VerificaConexaoComIternete3());
        }
        else
        {
            StartCoroutine(VerificaConexaoComIternete2());
        }

       
    }



    public void fecharCanvasSave()
    {
        RECOMpensaprimeirologin.SetActive(false);
        canvasjacadastrado.SetActive(false);
        canvas_cadastroingame.SetActive(false);
        canvas_cadastro.SetActive(false);
    }



    public void fecharCadastro()
    {
        RECOMpensaprimeirologin.SetActive(false);
        canvas_cadastroingame.SetActive(false);
    }
    public IEnumerator VerificaConexaoComIternete()
    {
        WWW www = new WWW("https://goo.gl/YJaNSw");

        // With no network interface the request is created but never awaited, so Conexao becomes
        // false and no canvas changes.
        if (!NetworkInterface.GetIsNetworkAvailable())
        {
            Conexao = false;
        }
        else
        {
            yield return www;
            Conexao = www.error == null;
            if (Conexao)
            {
               
                canvas_cadastro.SetActive(true);
                canvas_cadastroingame.SetActive(false);
         
                // The name is stored only after connectivity succeeds, for cadastrarPerfil to send
                // later.
                PlayerPrefs.SetString("nome", nomeingame.text);
            }
        }
    }
    public IEnumerator VerificaConexaoComIternete2()
    {
        WWW www = new WWW("https://goo.gl/YJaNSw");

        if (!NetworkInterface.GetIsNetworkAvailable())
        {
            Conexao = false;
        }
        else
        {
            yield return www;
            Conexao = www.error == null;
            if (Conexao)
            {

                RECOMpensaprimeirologin.SetActive(true);
                canvas_cadastroingame.SetActive(true);


            }
        }
    }
    public IEnumerator VerificaConexaoComIternete3()
    {
        WWW www = new WWW("https://goo.gl/YJaNSw");

        if (!NetworkInterface.GetIsNetworkAvailable())
        {
            Conexao = false;
        }
        else
        {
            yield return www;
            Conexao = www.error == null;
            if (Conexao)
            {

                // jaCadastrado hides every canvas first, then these two are shown again.
                jaCadastrado();
                RECOMpensaprimeirologin.SetActive(true);
                canvasjacadastrado.SetActive(true);


            }
        }
    }
    
    public void Atulizarperfil()
    {
        StartCoroutine(AtualizarPerfil());
    }


    public void moregamesvoid(bool ativo)
    {
        if (ativo)
        {
            // Works through the static este instance of LinkActivePeldemex.
            Debug.Log(LinkActivePeldemex.este.name);
            LinkActivePeldemex.este.GetComponent<LinkActivePeldemex>().ganharViews();
            RECOMpensaprimeirologin.SetActive(true);
            moregames.SetActive(true);
        }
        else
        {
            moregames.SetActive(false);
            RECOMpensaprimeirologin.SetActive(false);
        }
    }



    public void parceiro() {
        // Opens an external page in the system browser.
        Application.OpenURL("https://goo.gl/gGT1jG");
    }
}
