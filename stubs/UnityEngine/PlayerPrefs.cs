// Engine stand-in: Unity's PlayerPrefs, kept in <GAME_PREFS_DIR>/prefs.txt (default
// <LocalApplicationData>/game-prefs) as JSON: key -> [type, value]; written through on every change.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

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
            foreach (KeyValuePair<string, string[]> kv in JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(file)))
            {
                string v = kv.Value[1];
                if (kv.Value[0] == "int")
                    s_values[kv.Key] = int.Parse(v, CultureInfo.InvariantCulture);
                else if (kv.Value[0] == "float")
                    s_values[kv.Key] = float.Parse(v, CultureInfo.InvariantCulture);
                else
                    s_values[kv.Key] = v;
            }
            return s_values;
        }

        public static void Save()
        {
            Values();
            Dictionary<string, string[]> data = new Dictionary<string, string[]>();
            foreach (KeyValuePair<string, object> kv in s_values)
            {
                string type = kv.Value is int ? "int" : kv.Value is float ? "float" : "string";
                data[kv.Key] = new[] { type, Convert.ToString(kv.Value, CultureInfo.InvariantCulture) };
            }
            Directory.CreateDirectory(s_dir);
            File.WriteAllText(Path.Combine(s_dir, "prefs.txt"), JsonSerializer.Serialize(data));
        }

        /// <summary>
        /// Each change writes the whole file at once, so nothing is lost without Save; Unity keeps
        /// changes in memory until Save or a normal quit.
        /// </summary>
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
        public static float GetFloat(string key, float defaultValue) { return Get(key, defaultValue); }
        public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }
    }
}
