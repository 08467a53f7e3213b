// Stand-in for UnityEngine.PlayerPrefs: kept in memory, written to <persistentDataPath>/playerprefs.txt
// on Save() and on Engine.Quit(), read from there on first use and on Engine.Reset().
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;

        static string FilePath => Path.Combine(Application.persistentDataPath, "playerprefs.txt");

        /// <summary>
        /// Any thread can call this stub, but Unity allows PlayerPrefs only on the main thread and
        /// throws elsewhere.
        /// </summary>
        static Dictionary<string, object> Values
        {
            get
            {
                if (values == null)
                    Reload();
                return values;
            }
        }

        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) => Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static void SetInt(string key, int value) => Values[key] = value;

        public static string GetString(string key, string defaultValue) => Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        public static void SetString(string key, string value) => Values[key] = value;

        /// <summary>One line a key: i (int) or s (string), tab, key, tab, value; tabs, line breaks and backslashes escaped.</summary>
        public static void Save()
        {
            var sb = new StringBuilder();
            foreach (var kv in Values)
                sb.Append(kv.Value is int ? "i\t" : "s\t").Append(Escape(kv.Key)).Append('\t').Append(Escape(kv.Value.ToString())).Append('\n');
            File.WriteAllText(FilePath, sb.ToString());
        }

        internal static void Reload()
        {
            values = new Dictionary<string, object>();
            if (!File.Exists(FilePath))
                return;
            foreach (string line in File.ReadAllLines(FilePath))
            {
                string[] f = line.Split('\t');
                if (f.Length != 3)
                    continue;
                string key = Unescape(f[1]), value = Unescape(f[2]);
                if (f[0] == "i" && int.TryParse(value, out int i))
                    values[key] = i;
                else if (f[0] == "s")
                    values[key] = value;
            }
        }

        static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");

        static string Unescape(string s)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] != '\\' || i + 1 == s.Length)
                {
                    sb.Append(s[i]);
                    continue;
                }
                char c = s[++i];
                sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
            }
            return sb.ToString();
        }
    }
}
