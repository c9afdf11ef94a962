// Engine stand-in: Unity's Resources.Load: files under <AppContext.BaseDirectory>/Resources, folder and
// file names matched without regard to case. Each asset is made once and kept.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    /// <summary>
    /// Only .prefab and text files have their contents read. A picture becomes a 1x1 Texture2D that
    /// never reads the file, or a Sprite over it when Sprite is asked for. A .mat file becomes a
    /// fresh Standard-shader material and a sound file an empty AudioClip, so pixels, material
    /// settings and audio never reach the game as Unity's imported assets would. Any other
    /// extension loads as null.
    /// </summary>
    public static class Resources
    {
        static readonly Dictionary<string, Object> s_cache = new Dictionary<string, Object>();

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (string.IsNullOrEmpty(path))
                return null;
            string[] parts = path.Replace('\\', '/').Split('/');
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources");
            for (int i = 0; i < parts.Length - 1 && dir != null; i++)
                dir = Match(Directory.Exists(dir) ? Directory.GetDirectories(dir) : new string[0], parts[i]);
            if (dir == null || !Directory.Exists(dir))
                return null;
            string last = parts[parts.Length - 1];
            List<string> files = new List<string>();
            foreach (string f in Directory.GetFiles(dir))
                if (string.Equals(Path.GetFileNameWithoutExtension(f), last, StringComparison.OrdinalIgnoreCase))
                    files.Add(f);
            files.Sort((a, b) => Rank(a, last).CompareTo(Rank(b, last)));
            foreach (string f in files)
            {
                Object asset = Asset(f, systemTypeInstance);
                if (asset != null)
                    return asset;
            }
            return null;
        }

        static int Rank(string file, string name) { return Path.GetFileNameWithoutExtension(file) == name ? 0 : 1; }

        // The entry of `entries` named `name`, the same case first.
        static string Match(string[] entries, string name)
        {
            string found = null;
            foreach (string e in entries)
            {
                string n = Path.GetFileName(e);
                if (n == name)
                    return e;
                if (found == null && string.Equals(n, name, StringComparison.OrdinalIgnoreCase))
                    found = e;
            }
            return found;
        }

        // The file as the asked type, or null when it cannot be one.
        static Object Asset(string file, Type type)
        {
            string ext = Path.GetExtension(file).ToLowerInvariant();
            bool asSprite = type == typeof(Sprite);
            bool asComponent = typeof(Component).IsAssignableFrom(type);
            string key = file + "|" + (asSprite ? "sprite" : "");
            Object asset;
            if (!s_cache.TryGetValue(key, out asset))
            {
                switch (ext)
                {
                    case ".prefab": asset = TextFormLoader.LoadPrefab(file); break;
                    case ".txt": case ".csv": case ".json": case ".bytes": case ".xml":
                        asset = new TextAsset(File.ReadAllBytes(file)); break;
                    case ".png": case ".jpg": case ".jpeg":
                        asset = new Texture2D(1, 1);
                        if (asSprite)
                            asset = Sprite.Create((Texture2D)asset, new Rect(0, 0, 1, 1), Vector2.zero);
                        break;
                    case ".mat": asset = new Material(Shader.Find("Standard")); break;
                    case ".wav": case ".ogg": case ".mp3": asset = new AudioClip(); break;
                    default: return null;
                }
                if (asset == null)
                    return null;
                asset.name = Path.GetFileNameWithoutExtension(file);
                if (asset is Sprite s)
                    s.texture.name = asset.name;
                s_cache[key] = asset;
            }
            if (asComponent && asset is GameObject go)
                return go.GetComponent(type);
            return type.IsInstanceOfType(asset) ? asset : null;
        }
    }
}
