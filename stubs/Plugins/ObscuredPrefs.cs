// Stands in for the anti-cheat plug-in's ObscuredPrefs: plain PlayerPrefs values (a bool is kept as an int).
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    public static class ObscuredPrefs
    {
        public static int GetInt(string _key, int _default)
        {
            return PlayerPrefs.GetInt(_key, _default);
        }

        public static void SetInt(string _key, int _value)
        {
            PlayerPrefs.SetInt(_key, _value);
        }

        public static bool GetBool(string _key, bool _default)
        {
            return PlayerPrefs.GetInt(_key, _default ? 1 : 0) != 0;
        }

        public static void SetBool(string _key, bool _value)
        {
            PlayerPrefs.SetInt(_key, _value ? 1 : 0);
        }

        public static void Save()
        {
            PlayerPrefs.Save();
        }
    }
}
