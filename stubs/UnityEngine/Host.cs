// Engine stand-in: the host's side of the engine (not Unity's API): the player and tests load scenes,
// run frames and look objects up through it.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace UnityEngine
{
    public static class Host
    {
        static string s_pendingScene;

        public static string activeScene { get; private set; }

        // Set by Application.Quit.
        public static bool quitRequested { get; internal set; }

        // Loads <AppContext.BaseDirectory>/Scenes/<name>.scene now, in place of the current scene.
        public static void LoadScene(string _name)
        {
            string dir = Path.Combine(AppContext.BaseDirectory, "Scenes");
            string file = null;
            if (Directory.Exists(dir))
                foreach (string f in Directory.GetFiles(dir, "*.scene"))
                    if (string.Equals(Path.GetFileNameWithoutExtension(f), _name, StringComparison.OrdinalIgnoreCase))
                        file = f;
            if (file == null)
            {
                Debug.LogError("Scene '" + _name + "' couldn't be loaded: no file " + Path.Combine(dir, _name + ".scene"));
                return;
            }
            foreach (GameObject go in Roots())
                if (!go.m_dontDestroy)
                    Engine.DestroyNow(go);
            Engine.Purge();
            activeScene = _name;
            TextFormLoader.LoadScene(file);
        }

        internal static void QueueScene(string _name) { s_pendingScene = _name; }

        internal static void LoadPendingScene()
        {
            if (s_pendingScene == null)
                return;
            string name = s_pendingScene;
            s_pendingScene = null;
            LoadScene(name);
        }

        // One frame: input, Start, Update, coroutines, LateUpdate, end of frame, then time moves on 1/30 s.
        public static void Frame() { Engine.RunFrame(); }

        // Frames for that long; then, while a WWW is unanswered (at most 30 s of real time), waits for
        // the answers and runs frames so the scripts read them.
        public static void Wait(float _seconds)
        {
            int frames = (int)Math.Ceiling(_seconds / Time.frameLength - 0.001);
            for (int i = 0; i < frames; i++)
                Frame();
            Stopwatch sw = Stopwatch.StartNew();
            while (WWW.pendingCount > 0 && sw.Elapsed.TotalSeconds < 30)
            {
                while (WWW.pendingCount > 0 && sw.Elapsed.TotalSeconds < 30)
                    Thread.Sleep(2);
                Frame();
                Frame();
            }
        }

        // "A/B/C" from a root (or from a uniquely named object), or a unique name among live objects
        // (an active one when several share it); null if none.
        public static GameObject Find(string _pathOrName)
        {
            if (string.IsNullOrEmpty(_pathOrName))
                return null;
            string[] parts = _pathOrName.Split('/');
            if (parts.Length > 1)
            {
                string rest = _pathOrName.Substring(parts[0].Length + 1);
                foreach (GameObject root in Roots())
                    if (root.name == parts[0] && root.transform.Find(rest) != null)
                        return root.transform.Find(rest).gameObject;
                GameObject start = Find(parts[0]);
                Transform t = start != null ? start.transform.Find(rest) : null;
                return t != null ? t.gameObject : null;
            }
            List<GameObject> named = new List<GameObject>();
            foreach (GameObject go in Engine.s_objects)
                if (!go.m_destroyed && go.name == _pathOrName)
                    named.Add(go);
            if (named.Count > 1)
                named.RemoveAll(go => !go.activeInHierarchy);
            return named.Count == 1 ? named[0] : null;
        }

        public static string PathOf(GameObject _go)
        {
            if (_go == null)
                return null;
            string path = _go.name;
            for (Transform t = _go.transform.parent; t != null; t = t.parent)
                path = t.name + "/" + path;
            return path;
        }

        // Live root objects (the scene's and DontDestroyOnLoad ones), in creation order.
        public static List<GameObject> Roots()
        {
            List<GameObject> roots = new List<GameObject>();
            foreach (GameObject go in Engine.s_objects)
                if (!go.m_destroyed && go.transform.parent == null)
                    roots.Add(go);
            return roots;
        }
    }
}
