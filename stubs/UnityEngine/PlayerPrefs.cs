// Stand-in for the Unity engine: PlayerPrefs kept in a text file under Application.persistentDataPath.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        // One line per key: kind (i or s), tab, key, tab, value; tabs, newlines and backslashes are escaped.
        static Dictionary<string, (char kind, string value)> prefs;
        static string loadedFrom;

        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

        static Dictionary<string, (char kind, string value)> Prefs
        {
            get
            {
                string file = FilePath;
                if (prefs != null && loadedFrom == file) return prefs;
                prefs = new Dictionary<string, (char, string)>();
                loadedFrom = file;
                if (!File.Exists(file)) return prefs;
                foreach (string line in File.ReadAllLines(file))
                {
                    string[] parts = line.Split('\t');
                    if (parts.Length == 3 && parts[0].Length == 1) prefs[Unescape(parts[1])] = (parts[0][0], Unescape(parts[2]));
                }
                return prefs;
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

        static void Set(string key, char kind, string value)
        {
            Prefs[key] = (kind, value);
            // Every set rewrites the whole file at once in this stub, while Unity keeps changes in
            // memory until Save is called or the application quits.
            Save();
        }

        static string Get(string key, char kind) => Prefs.TryGetValue(key, out var v) && v.kind == kind ? v.value : null;

        public static bool HasKey(string key) => Prefs.ContainsKey(key);
        public static void SetInt(string key, int value) => Set(key, 'i', value.ToString(CultureInfo.InvariantCulture));
        public static void SetString(string key, string value) => Set(key, 's', value ?? "");
        public static int GetInt(string key) => Get(key, 'i') is string s ? int.Parse(s, CultureInfo.InvariantCulture) : 0;

        public static void DeleteAll()
        {
            Prefs.Clear();
            Save();
        }

        public static void Save() =>
            File.WriteAllLines(FilePath, Prefs.Select(p => p.Value.kind + "\t" + Escape(p.Key) + "\t" + Escape(p.Value.value)));

        internal static void Forget() => prefs = null;
    }
}
