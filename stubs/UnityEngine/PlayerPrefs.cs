// Stand-in for UnityEngine.PlayerPrefs: typed values kept across runs in ./PlayerPrefs.txt (key, type, value a line).
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        const string FileName = "PlayerPrefs.txt";
        static readonly Dictionary<string, object> prefs = Load();

        static Dictionary<string, object> Load()
        {
            var loaded = new Dictionary<string, object>();
            if (File.Exists(FileName))
                foreach (string line in File.ReadAllLines(FileName))
                {
                    string[] part = line.Split('\t');
                    if (part.Length < 3) continue;
                    loaded[part[0]] = part[1] == "int" ? int.Parse(part[2]) : part[1] == "float" ? (object)float.Parse(part[2], CultureInfo.InvariantCulture) : part[2];
                }
            return loaded;
        }

        static void Set(string key, object value)
        {
            prefs[key] = value;
            var lines = new List<string>();
            foreach (KeyValuePair<string, object> p in prefs)
                lines.Add(p.Key + "\t" + (p.Value is int ? "int" : p.Value is float ? "float" : "string") + "\t" + string.Format(CultureInfo.InvariantCulture, "{0}", p.Value));
            // Each Set rewrites the whole file at once, whereas Unity keeps changes in memory
            // until PlayerPrefs.Save or a normal quit.
            File.WriteAllLines(FileName, lines);
        }

        static T Get<T>(string key, T defaultValue) { object v; return prefs.TryGetValue(key, out v) && v is T ? (T)v : defaultValue; }

        public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
        public static float GetFloat(string key, float defaultValue = 0) { return Get(key, defaultValue); }
        public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value); }
        public static bool HasKey(string key) { return prefs.ContainsKey(key); }

        internal static void Clear()
        {
            prefs.Clear();
            File.Delete(FileName);
        }
    }
}
