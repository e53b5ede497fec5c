using System;

if (Environment.GetEnvironmentVariable("GAME_SERVER") == null)
{
    new ServidorDoJogo("http://localhost:8080/");
    Environment.SetEnvironmentVariable("GAME_SERVER", "http://localhost:8080/");
}
var script = Cena.Montar();
Console.WriteLine(Cena.Estado(script));
for (var linha = Console.ReadLine(); linha != null; linha = Console.ReadLine())
{
    Cena.Executar(script, linha);
    Console.WriteLine(Cena.Estado(script));
}
