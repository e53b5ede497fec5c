// Stand-in for Unity's PlayerPrefs: kept between launches as key=value lines in PlayerPrefs.txt in the working folder.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        const string arquivo = "PlayerPrefs.txt";
        static readonly Dictionary<string, string> valores = File.Exists(arquivo)
            ? File.ReadAllLines(arquivo).Select(linha => linha.Split('=', 2)).ToDictionary(par => par[0], par => par[1])
            : new Dictionary<string, string>();

        public static string GetString(string key, string defaultValue = "") => valores.GetValueOrDefault(key, defaultValue);

        public static int GetInt(string key) => int.Parse(GetString(key, "0"), CultureInfo.InvariantCulture);

        public static float GetFloat(string key) => float.Parse(GetString(key, "0"), CultureInfo.InvariantCulture);

        public static void SetInt(string key, int value) => SetString(key, value.ToString(CultureInfo.InvariantCulture));

        public static void SetString(string key, string value)
        {
            valores[key] = value;
            // Every set rewrites the whole file at once; Unity keeps changes in memory and writes
            // them at quit or on PlayerPrefs.Save.
            File.WriteAllLines(arquivo, valores.Select(par => par.Key + "=" + par.Value));
        }

        public static void DeleteAll()
        {
            valores.Clear();
            File.Delete(arquivo);
        }
    }
}
