// Stand-in for Unity's WWW: the GET request goes at once to the server that GAME_SERVER names, with the url's path and query.
using System;
using System.Net;
using System.Net.Http;

namespace UnityEngine
{
    public class WWW
    {
        static readonly HttpClient cliente = new HttpClient();
        public string text, error;

        public WWW(string url)
        {
            var destino = new Uri(new Uri(Environment.GetEnvironmentVariable("GAME_SERVER")), new Uri(url).PathAndQuery);
            try
            {
                var resposta = cliente.GetAsync(destino).Result;
                text = resposta.Content.ReadAsStringAsync().Result;
                if (!resposta.IsSuccessStatusCode)
                {
                    error = (int)resposta.StatusCode + " " + resposta.ReasonPhrase;
                }
            }
            catch (AggregateException erro)
            {
                error = erro.InnerException.Message;
            }
        }

        public static string EscapeURL(string s) => WebUtility.UrlEncode(s);
    }

    public class WWWForm
    {
    }
}
