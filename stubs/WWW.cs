// Stand-in for Unity's WWW: the request (a POST when a form is given) goes at once to the server that GAME_SERVER names, with the url's path and query.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;

namespace UnityEngine
{
    public class WWW
    {
        static readonly HttpClient cliente = new HttpClient();
        public string text, error;

        public WWW(string url, WWWForm form = null)
        {
            var destino = new Uri(new Uri(Environment.GetEnvironmentVariable("GAME_SERVER")), new Uri(url).PathAndQuery);
            try
            {
                var resposta = (form == null ? cliente.GetAsync(destino) : cliente.PostAsync(destino, new FormUrlEncodedContent(form.campos))).Result;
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
        internal readonly Dictionary<string, string> campos = new Dictionary<string, string>();

        public void AddField(string fieldName, string value) => campos[fieldName] = value;
    }
}
