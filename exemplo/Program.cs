/*
 * Uses a local server unless GAME_SERVER names one, then prints the scene's state at start and
 * after each command line read from input.
 */
using System;

if (Environment.GetEnvironmentVariable("GAME_SERVER") == null)
{
    var local = "http://localhost:8080/";
    new ServidorDoJogo(local);
    Environment.SetEnvironmentVariable("GAME_SERVER", local);
}
var script = Cena.Montar();
Console.WriteLine(Cena.Estado(script));
for (var linha = Console.ReadLine(); linha != null; linha = Console.ReadLine())
{
    Cena.Executar(script, linha);
    Console.WriteLine(Cena.Estado(script));
}
