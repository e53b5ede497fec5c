// Stand-in for the game's PHP server: users and players kept in memory while it runs, each request and its answer printed.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Net;
using System.Text;
using System.Threading.Tasks;

public class ServidorDoJogo
{
    public readonly List<NameValueCollection> usuarios = new List<NameValueCollection>();
    public readonly Dictionary<string, NameValueCollection> jogadores = new Dictionary<string, NameValueCollection>();
    readonly HttpListener ouvinte = new HttpListener();

    public ServidorDoJogo(string endereco)
    {
        ouvinte.Prefixes.Add(endereco);
        ouvinte.Start();
        Task.Run(Atender);
    }

    void Atender()
    {
        while (true)
        {
            var contexto = ouvinte.GetContext();
            var resposta = Responder(contexto.Request.Url.AbsolutePath, contexto.Request.QueryString);
            Console.WriteLine("servidor: " + contexto.Request.Url.PathAndQuery + " -> " + (resposta ?? "404"));
            contexto.Response.StatusCode = resposta == null ? 404 : 200;
            contexto.Response.OutputStream.Write(Encoding.UTF8.GetBytes(resposta ?? ""));
            contexto.Response.Close();
        }
    }

    string Responder(string caminho, NameValueCollection campos)
    {
        switch (caminho)
        {
            case "/cadastrarUsuario.php":
                usuarios.Add(campos);
                return "Cadastro feito com sucesso";
            case "/getUsuario.php":
                var indice = usuarios.FindIndex(usuario => usuario["email"] == campos["email"]);
                return indice < 0 ? "" : indice + 1 + "-" + usuarios[indice]["nome"];
            case "/cadastrarJogador.php":
                jogadores[campos["id"]] = campos;
                return "Cadastro feito com sucesso";
            case "/updatePerfil.php":
                if (!jogadores.ContainsKey(campos["id"]))
                {
                    return "Jogador desconhecido";
                }
                jogadores[campos["id"]] = campos;
                return "Cadastro atualizado";
        }
        return null;
    }
}
