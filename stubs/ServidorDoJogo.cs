// Stand-in for the game's PHP server, and for the link the game probes for a connection: users and players kept in memory while it runs, each request and its answer printed.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using System.Web;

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
            var campos = contexto.Request.QueryString;
            campos.Add(HttpUtility.ParseQueryString(new StreamReader(contexto.Request.InputStream).ReadToEnd()));
            var resposta = Responder(contexto.Request.Url.AbsolutePath, campos);
            Console.WriteLine("servidor: " + contexto.Request.Url.PathAndQuery + " -> " + resposta);
            contexto.Response.OutputStream.Write(Encoding.UTF8.GetBytes(resposta));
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
        return "";
    }
}
