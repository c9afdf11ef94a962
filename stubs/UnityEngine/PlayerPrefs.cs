// Engine stand-in: Unity's PlayerPrefs, kept in <GAME_PREFS_DIR>/prefs.txt (default
// <LocalApplicationData>/game-prefs); written through on every change.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static string s_dir;
        static Dictionary<string, object> s_values = new Dictionary<string, object>();

        static string Folder()
        {
            string dir = Environment.GetEnvironmentVariable("GAME_PREFS_DIR");
            if (string.IsNullOrEmpty(dir))
                dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "game-prefs");
            return dir;
        }

        // Loads the file again when the setting now names another folder.
        static Dictionary<string, object> Values()
        {
            string dir = Folder();
            if (dir == s_dir)
                return s_values;
            s_dir = dir;
            s_values = new Dictionary<string, object>();
            string file = Path.Combine(dir, "prefs.txt");
            if (!File.Exists(file))
                return s_values;
            foreach (string line in File.ReadAllLines(file, Encoding.UTF8))
            {
                string[] p = line.Split('\t');
                if (p.Length != 3)
                    continue;
                string key = Unescape(p[1]), v = Unescape(p[2]);
                if (p[0] == "i")
                    s_values[key] = int.Parse(v, CultureInfo.InvariantCulture);
                else if (p[0] == "f")
                    s_values[key] = float.Parse(v, CultureInfo.InvariantCulture);
                else
                    s_values[key] = v;
            }
            return s_values;
        }

        public static void Save()
        {
            Values();
            Directory.CreateDirectory(s_dir);
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, object> kv in s_values)
            {
                string type = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
                string v = kv.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
                sb.Append(type).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(v)).Append('\n');
            }
            File.WriteAllText(Path.Combine(s_dir, "prefs.txt"), sb.ToString(), new UTF8Encoding(false));
        }

        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }

        static string Unescape(string s)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\\' && i + 1 < s.Length)
                {
                    char c = s[++i];
                    sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
                }
                else
                    sb.Append(s[i]);
            }
            return sb.ToString();
        }

        static void Set(string key, object value)
        {
            Values()[key] = value;
            Save();
        }

        static T Get<T>(string key, T defaultValue)
        {
            object v;
            return Values().TryGetValue(key, out v) && v is T t ? t : defaultValue;
        }

        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value ?? ""); }
        public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
        public static int GetInt(string key) { return Get(key, 0); }
        public static float GetFloat(string key, float defaultValue) { return Get(key, defaultValue); }
        public static float GetFloat(string key) { return Get(key, 0f); }
        public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }
        public static string GetString(string key) { return Get(key, ""); }
        public static bool HasKey(string key) { return Values().ContainsKey(key); }

        public static void DeleteKey(string key)
        {
            if (Values().Remove(key))
                Save();
        }

        public static void DeleteAll()
        {
            Values().Clear();
            Save();
        }
    }
}
