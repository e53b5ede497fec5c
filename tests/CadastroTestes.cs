using System;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CadastroTestes
{
    /// <summary>
    /// Must stay above servidor: static initializers run in textual order, so the address exists
    /// before the server starts listening on it.
    /// </summary>
    static readonly string endereco = EnderecoLivre();
    static readonly ServidorDoJogo servidor = new ServidorDoJogo(endereco);

    public CadastroTestes()
    {
        Environment.SetEnvironmentVariable("GAME_SERVER", endereco);
        // Deletes PlayerPrefs.txt too, so values saved by an earlier test never leak into this
        // one.
        PlayerPrefs.DeleteAll();
    }

    static string EnderecoLivre()
    {
        // Port 0 lets the system pick an unused port; stopping at once leaves nothing answering
        // there until a server claims it.
        var porta = new TcpListener(IPAddress.Loopback, 0);
        porta.Start();
        var endereco = "http://localhost:" + ((IPEndPoint)porta.LocalEndpoint).Port + "/";
        porta.Stop();
        return endereco;
    }

    static cadastrarUsuario Jogar(params string[] linhas)
    {
        var script = Cena.Montar();
        foreach (var linha in linhas)
        {
            Cena.Executar(script, linha);
        }
        return script;
    }

    /// <summary>
    /// Swaps Console.Out for a buffer during the action, catching both the server's request log and
    /// whatever the game prints.
    /// </summary>
    static string Saida(Action acao)
    {
        var antes = Console.Out;
        var saida = new StringWriter();
        Console.SetOut(saida);
        acao();
        Console.SetOut(antes);
        return saida.ToString();
    }

    static string Abertos(cadastrarUsuario script) => Cena.Estado(script).Split(" | ")[0];

    [Fact]
    public void AbrirCadastroSegueOQueFoiSalvo()
    {
        // With nothing saved the in-game form opens; a saved id switches to the email form, and id
        // "0" with a saved email opens neither.
        Assert.Equal("abertos: RECOMpensaprimeirologin canvas_cadastroingame", Abertos(Jogar()));
        PlayerPrefs.SetString("id", "4");
        Assert.Equal("abertos: RECOMpensaprimeirologin canvas_cadastro", Abertos(Jogar()));
        PlayerPrefs.SetString("id", "0");
        PlayerPrefs.SetString("email", "a@b.com");
        Assert.Equal("abertos: ", Abertos(Jogar()));
    }

    [Fact]
    public void BotoesSeguemOsCampos()
    {
        // With these values only the update button is enabled; the longer name and resenha below
        // enable all three.
        var script = Jogar("nomeingame He", "usuario joao", "email a@b.co", "nascimento 1/1", "resenha 12");
        Assert.Contains("ativos: ButtonAtualizarperfil |", Cena.Estado(script));
        Cena.Executar(script, "nomeingame Heroi");
        Cena.Executar(script, "resenha 123");
        Assert.Contains("ativos: btncadastraringame ButtonCadastraremail ButtonAtualizarperfil |", Cena.Estado(script));
    }

    [Fact]
    public void Passo1SalvaONomeEAbreOEmail()
    {
        Assert.Equal("abertos: RECOMpensaprimeirologin canvas_cadastro", Abertos(Jogar("nomeingame Heroi", "passarParaPasso1")));
        Assert.Equal("Heroi", PlayerPrefs.GetString("nome"));
    }

    [Fact]
    public void Passo2CadastraUsuarioEJogador()
    {
        cadastrarUsuario script = null;
        var registro = Saida(() => script = Jogar("nomeingame Heroi", "passarParaPasso1", "usuario joao", "senha 123", "resenha 123", "email passo2@x.co", "nascimento 1/1/2000", "passarParaPasso2"));
        // The server logs only each request's path and query, so these pass only when the password
        // and the encoded email travel in the form body.
        Assert.DoesNotContain("senha=", registro);
        Assert.DoesNotContain("passo2%40x.co", registro);
        // The server answers getUsuario with the list index plus one, so id "1" is usuarios[0];
        // the email is unique because users pile up across tests and FindIndex takes the first
        // match.
        var id = PlayerPrefs.GetString("id");
        var usuario = servidor.usuarios[int.Parse(id) - 1];
        Assert.Equal("passo2@x.co", usuario["email"]);
        Assert.Equal("123", usuario["senha"]);
        Assert.Equal("Heroi", servidor.jogadores[id]["nick"]);
        Assert.Equal("passo2@x.co", PlayerPrefs.GetString("email"));
        Assert.Equal("finalizado", PlayerPrefs.GetString("cadastro"));
        Assert.Equal("com sucesso", script.finalizado);
        Assert.Equal("abertos: ", Abertos(script));
    }

    [Fact]
    public void AtualizarPerfilLevaOsValoresSalvos()
    {
        // Registered first, since updatePerfil answers "Jogador desconhecido" for an id it has
        // never seen, as with "999" below.
        servidor.jogadores["77"] = new NameValueCollection();
        PlayerPrefs.SetString("id", "77");
        PlayerPrefs.SetString("level", "7");
        PlayerPrefs.SetString("dinheiro", "250");
        Assert.Equal("abertos: canvas_cadastro", Abertos(Jogar("Atulizarperfil")));
        Assert.Equal("7", servidor.jogadores["77"]["level"]);
        Assert.Equal("250", servidor.jogadores["77"]["ouro"]);
        PlayerPrefs.SetString("id", "999");
        Assert.Equal("abertos: RECOMpensaprimeirologin canvas_cadastro", Abertos(Jogar("Atulizarperfil")));
    }

    [Fact]
    public void ServidorForaDoArDevolveOsBotoes()
    {
        // A freshly freed port with no listener, so every request fails with a connection error.
        Environment.SetEnvironmentVariable("GAME_SERVER", EnderecoLivre());
        var script = Jogar("usuario joao", "email a@b.co");
        script.passarParaPasso2();
        Assert.True(script.btncadastraringame.GetComponent<Button>().interactable);
        Assert.Equal("", PlayerPrefs.GetString("email"));
        Cena.Executar(script, "Atulizarperfil");
        Assert.True(GameObject.Find("ButtonAtualizarperfil").GetComponent<Button>().interactable);
    }

    [Fact]
    public void PrimeiroLoginSegueOEmailSalvo()
    {
        Assert.Equal("abertos: RECOMpensaprimeirologin canvas_cadastroingame", Abertos(Jogar("fecharCanvasSave", "verificarPrimeiroLogin")));
        PlayerPrefs.SetString("email", "a@b.com");
        Assert.Equal("abertos: RECOMpensaprimeirologin canvasjacadastrado", Abertos(Jogar("verificarPrimeiroLogin")));
        Assert.Equal("sim", PlayerPrefs.GetString("jacadastrado"));
    }

    [Fact]
    public void JaCadastradoSalvaEFechaTudo()
    {
        Assert.Equal("abertos: ", Abertos(Jogar("jaCadastrado")));
        Assert.Equal("sim", PlayerPrefs.GetString("jacadastrado"));
    }

    [Fact]
    public void FecharJanelas()
    {
        Assert.Equal("abertos: canvas_cadastro", Abertos(Jogar("nomeingame Heroi", "passarParaPasso1", "fecharCadastro")));
        Assert.Equal("abertos: ", Abertos(Jogar("nomeingame Heroi", "passarParaPasso1", "fecharCanvasSave")));
    }

    [Fact]
    public void MaisJogosContaUmaVisita()
    {
        // Prefs were wiped in the constructor, so two calls with true leave views at exactly 2;
        // false then closes every canvas.
        var script = Jogar("fecharCanvasSave", "moregamesvoid true", "moregamesvoid true");
        Assert.Equal("abertos: RECOMpensaprimeirologin moregames", Abertos(script));
        Assert.Equal(2, PlayerPrefs.GetInt("views"));
        Cena.Executar(script, "moregamesvoid false");
        Assert.Equal("abertos: ", Abertos(script));
    }

    [Fact]
    public void ParceiroAbreOLink()
    {
        // The stub's OpenURL only prints the address, so the captured output shows the link
        // opened.
        Assert.Contains("https://goo.gl/gGT1jG", Saida(() => Jogar("parceiro")));
    }
}
