// Engine stand-in: the loader of the text form of prefabs and scenes (objects, components, field values,
// then the auto-fill of serialized reference fields from objects of the same name).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// Load reads the file line by line, and two leading spaces make one level. A plain line
    /// creates an object under the last object one level up, and a line starting with + adds a
    /// component to that object. The component's name=value pairs are held back until every object
    /// exists, so @ references may name objects further down. Bad lines, types and values are
    /// logged as file:line errors and loading goes on. LoadPrefab and LoadScene both wrap Load in a
    /// raised Engine.s_suspend count, and only LoadScene refreshes the roots afterwards.
    /// </summary>
    internal static class TextFormLoader
    {
        static Dictionary<string, Type> s_types;

        // One file being read: its objects in file order, its roots, where we are for messages.
        class FileState
        {
            public string file;
            public int line;
            public List<GameObject> all = new List<GameObject>();
            public List<GameObject> roots = new List<GameObject>();
        }

        // A prefab asset: never awakened; Instantiate makes live copies.
        internal static GameObject LoadPrefab(string file)
        {
            bool wasAsset = Engine.s_buildingAsset;
            Engine.s_buildingAsset = true;
            Engine.s_suspend++;
            try
            {
                List<GameObject> roots = Load(file);
                return roots.Count > 0 ? roots[0] : null;
            }
            finally
            {
                Engine.s_suspend--;
                Engine.s_buildingAsset = wasAsset;
            }
        }

        // A scene: all objects built and filled first, then awakened in file order.
        internal static void LoadScene(string file)
        {
            List<GameObject> roots;
            Engine.s_suspend++;
            try { roots = Load(file); }
            finally { Engine.s_suspend--; }
            foreach (GameObject root in roots)
                Engine.Refresh(root);
        }

        static List<GameObject> Load(string file)
        {
            FileState st = new FileState { file = file };
            List<GameObject> stack = new List<GameObject>();
            List<Component> components = new List<Component>();
            List<object[]> values = new List<object[]>();     // component, field name, raw value, line
            string[] lines = File.ReadAllLines(file);
            for (int i = 0; i < lines.Length; i++)
            {
                st.line = i + 1;
                string text = lines[i].TrimEnd();
                string body = text.TrimStart();
                if (body.Length == 0 || body[0] == '#')
                    continue;
                int level = (text.Length - body.Length) / 2;
                List<string> tokens = Split(body, ' ');
                if (body[0] == '+')
                {
                    Type type = FindType(tokens[0].Substring(1));
                    if (level < 1 || level > stack.Count || type == null)
                    {
                        Error(st, type == null ? "unknown component type " + tokens[0] : "component without an object: " + body);
                        continue;
                    }
                    Component c = stack[level - 1].AddComponent(type);
                    if (!components.Contains(c))
                        components.Add(c);
                    for (int t = 1; t < tokens.Count; t++)
                    {
                        int eq = tokens[t].IndexOf('=');
                        if (eq <= 0)
                            Error(st, "not name=value: " + tokens[t]);
                        else
                            values.Add(new object[] { c, tokens[t].Substring(0, eq), tokens[t].Substring(eq + 1), st.line });
                    }
                    continue;
                }
                if (level > stack.Count)
                {
                    Error(st, "indented too far: " + body);
                    continue;
                }
                GameObject go = new GameObject(tokens[0]);
                st.all.Add(go);
                if (level == 0)
                    st.roots.Add(go);
                else
                    go.transform.SetParent(stack[level - 1].transform, false);
                stack.RemoveRange(level, stack.Count - level);
                stack.Add(go);
                for (int t = 1; t < tokens.Count; t++)
                    ObjectFlag(st, go, tokens[t]);
            }
            foreach (object[] v in values)
            {
                st.line = (int)v[3];
                try { SetMember(st, (Component)v[0], (string)v[1], (string)v[2]); }
                catch (Exception e) { Error(st, "cannot set " + v[1] + ": " + (e.InnerException ?? e).Message); }
            }
            foreach (Component c in components)
                AutoFill(st, c);
            return st.roots;
        }

        static void Error(FileState st, string message)
        {
            Debug.LogError(Path.GetFileName(st.file) + ":" + st.line + ": " + message);
        }

        static void ObjectFlag(FileState st, GameObject go, string flag)
        {
            int eq = flag.IndexOf('=');
            string key = eq < 0 ? flag : flag.Substring(0, eq), v = eq < 0 ? "" : flag.Substring(eq + 1);
            switch (key)
            {
                case "inactive": go.m_activeSelf = false; break;
                case "layer":
                    int n;
                    go.layer = int.TryParse(v, out n) ? n : LayerMask.NameToLayer(v);
                    break;
                case "pos": go.transform.localPosition = (Vector3)Convert(st, v, typeof(Vector3)); break;
                case "rot": go.transform.localEulerAngles = (Vector3)Convert(st, v, typeof(Vector3)); break;
                case "scale": go.transform.localScale = (Vector3)Convert(st, v, typeof(Vector3)); break;
                default: Error(st, "unknown object flag " + flag); break;
            }
        }

        // Splits at `sep` outside quotes, parentheses and brackets; empty parts are dropped.
        static List<string> Split(string s, char sep)
        {
            List<string> parts = new List<string>();
            int depth = 0, start = 0;
            bool quoted = false;
            for (int i = 0; i <= s.Length; i++)
            {
                char c = i < s.Length ? s[i] : sep;
                if (quoted && c == '\\')
                    i++;
                else if (c == '"')
                    quoted = !quoted;
                else if (!quoted && (c == '(' || c == '['))
                    depth++;
                else if (!quoted && (c == ')' || c == ']'))
                    depth--;
                else if (!quoted && depth == 0 && c == sep)
                {
                    string part = s.Substring(start, i - start).Trim();
                    if (part.Length > 0)
                        parts.Add(part);
                    start = i + 1;
                }
            }
            return parts;
        }

        // The items of "(...)" or "[...]".
        static List<string> SplitList(string s) { return Split(s.Substring(1, s.Length - 2), ','); }

        static IList MakeList(Type type, Type elem, List<object> items)
        {
            IList list = type.IsArray ? Array.CreateInstance(elem, items.Count) : (IList)Activator.CreateInstance(type);
            for (int i = 0; i < items.Count; i++)
            {
                if (type.IsArray)
                    list[i] = items[i];
                else
                    list.Add(items[i]);
            }
            return list;
        }

        // Component types by full and simple name (the full name wins), from every assembly the program uses.
        static Type FindType(string name)
        {
            if (s_types == null)
            {
                s_types = new Dictionary<string, Type>();
                foreach (Assembly a in ProgramAssemblies())
                {
                    Type[] types;
                    try { types = a.GetTypes(); }
                    catch (ReflectionTypeLoadException e) { types = e.Types; }
                    foreach (Type t in types)
                        if (t != null && !t.IsAbstract && typeof(Component).IsAssignableFrom(t))
                        {
                            s_types[t.FullName] = t;
                            if (!s_types.ContainsKey(t.Name))
                                s_types[t.Name] = t;
                        }
                }
            }
            Type found;
            return s_types.TryGetValue(name, out found) ? found : null;
        }

        static bool IsFramework(string name)
        {
            return name.StartsWith("System") || name.StartsWith("Microsoft") || name == "netstandard" || name == "mscorlib";
        }

        // The assemblies in the program's folder (the game's scripts among them), without the framework.
        static List<Assembly> ProgramAssemblies()
        {
            List<Assembly> found = new List<Assembly>();
            foreach (string file in Directory.GetFiles(AppContext.BaseDirectory, "*.dll"))
                if (!IsFramework(Path.GetFileNameWithoutExtension(file)))
                {
                    try { found.Add(Assembly.Load(AssemblyName.GetAssemblyName(file))); }
                    catch (Exception) { }
                }
            return found;
        }

        /// <summary>
        /// Writes any field found up the type chain, private or not serialized, or else any
        /// settable property. Unity's scene and prefab loading only fills serialized fields and
        /// never calls property setters.
        /// </summary>
        static void SetMember(FileState st, Component c, string name, string raw)
        {
            for (Type t = c.GetType(); t != null; t = t.BaseType)
            {
                const BindingFlags flags = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
                FieldInfo f = t.GetField(name, flags);
                if (f != null)
                {
                    f.SetValue(c, Convert(st, raw, f.FieldType));
                    return;
                }
                PropertyInfo p = t.GetProperty(name, flags);
                if (p != null && p.CanWrite)
                {
                    p.SetValue(c, Convert(st, raw, p.PropertyType));
                    return;
                }
            }
            Error(st, c.GetType().Name + " has no field " + name);
        }

        static object Convert(FileState st, string raw, Type type)
        {
            try
            {
                return ConvertValue(st, raw, type);
            }
            catch (Exception e)
            {
                Error(st, "bad value " + raw + " for " + type.Name + ": " + e.Message);
                return type.IsValueType ? Activator.CreateInstance(type) : null;
            }
        }

        static object ConvertValue(FileState st, string raw, Type type)
        {
            if (raw == "null")
                return null;
            Type elem = ElementType(type);
            if (elem != null && raw.StartsWith("["))
            {
                List<object> items = new List<object>();
                foreach (string item in SplitList(raw))
                    items.Add(Convert(st, item, elem));
                return MakeList(type, elem, items);
            }
            if (raw.StartsWith("@"))
                return AsReference(Resolve(st, raw.Substring(1)), type, st, raw);
            if (raw.StartsWith("\"") && raw.EndsWith("\"") && raw.Length >= 2)
                raw = Unquote(raw);
            if (type == typeof(string) || type == typeof(object))
                return raw;
            if (type == typeof(bool))
                return bool.Parse(raw);
            if (type.IsEnum)
                return Enum.Parse(type, raw, true);
            if (type.IsPrimitive)
                return System.Convert.ChangeType(double.Parse(raw, CultureInfo.InvariantCulture), type, CultureInfo.InvariantCulture);
            if (type == typeof(Vector3) || type == typeof(Vector2) || type == typeof(Color) || type == typeof(Quaternion))
            {
                List<string> p = SplitList(raw);
                float[] n = new float[4];
                for (int i = 0; i < p.Count && i < 4; i++)
                    n[i] = float.Parse(p[i], CultureInfo.InvariantCulture);
                if (type == typeof(Vector2))
                    return new Vector2(n[0], n[1]);
                if (type == typeof(Color))
                    return new Color(n[0], n[1], n[2], p.Count > 3 ? n[3] : 1f);
                if (type == typeof(Quaternion))
                    return Quaternion.Euler(n[0], n[1], n[2]);
                return new Vector3(n[0], n[1], n[2]);
            }
            // Any other asset (a prefab, sprite, material, sound...): a Resources path.
            if (typeof(Object).IsAssignableFrom(type))
            {
                Object asset = Resources.Load(raw, type);
                if (asset == null)
                    Error(st, "no resource " + raw + " of type " + type.Name);
                return asset;
            }
            throw new NotSupportedException("type not handled");
        }

        static string Unquote(string s)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 1; i < s.Length - 1; i++)
            {
                if (s[i] == '\\' && i + 1 < s.Length - 1)
                {
                    char c = s[++i];
                    sb.Append(c == 'n' ? '\n' : c == 't' ? '\t' : c);
                }
                else
                    sb.Append(s[i]);
            }
            return sb.ToString();
        }

        static Type ElementType(Type type)
        {
            if (type.IsArray)
                return type.GetElementType();
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
                return type.GetGenericArguments()[0];
            return null;
        }

        static object AsReference(GameObject go, Type type, FileState st, string raw)
        {
            if (go == null)
            {
                Error(st, "no object " + raw);
                return null;
            }
            if (type == typeof(GameObject) || type == typeof(Object) || type == typeof(object))
                return go;
            Component c = go.GetComponent(type);
            if (c == null)
                Error(st, raw + " has no " + type.Name);
            return c;
        }

        // "A/B/C" from a root of the file (or below the single root of a prefab), or a unique name in the file.
        static GameObject Resolve(FileState st, string path)
        {
            if (path.Contains("/"))
            {
                string first = path.Substring(0, path.IndexOf('/')), rest = path.Substring(path.IndexOf('/') + 1);
                foreach (GameObject root in st.roots)
                {
                    Transform t = root.name == first ? root.transform.Find(rest) : root.transform.Find(path);
                    if (t != null)
                        return t.gameObject;
                }
                return null;
            }
            GameObject found = null;
            foreach (GameObject go in st.all)
                if (go.name == path)
                {
                    if (found != null)
                        Error(st, "more than one object named " + path);
                    found = found ?? go;
                }
            return found;
        }

        // Serialized reference fields left empty take the object of the same name (arrays: name0, name1...),
        // first below the component's object, else anywhere in the file.
        static void AutoFill(FileState st, Component c)
        {
            // Unity leaves an unassigned reference null; this filling by name has no counterpart
            // when Unity loads a scene or prefab.
            foreach (FieldInfo f in ObjectCloner.SerializedFields(c.GetType()))
            {
                if (f.IsDefined(typeof(HideInInspector), true))
                    continue;
                Type elem = ElementType(f.FieldType);
                Type target = elem ?? f.FieldType;
                if (target != typeof(GameObject) && !typeof(Component).IsAssignableFrom(target))
                    continue;
                object cur = f.GetValue(c);
                if (elem == null)
                {
                    if ((Object)cur != null)
                        continue;
                    object v = Named(st, c.gameObject, f.Name, target);
                    if (v != null)
                        f.SetValue(c, v);
                    continue;
                }
                if (cur is IList existing && existing.Count > 0)
                    continue;
                List<object> found = new List<object>();
                for (int i = 0; ; i++)
                {
                    GameObject go = FindNamed(st, c.gameObject, f.Name + i);
                    if (go == null)
                        break;
                    found.Add(target == typeof(GameObject) ? go : (object)go.GetComponent(target));
                }
                if (found.Count > 0)
                    f.SetValue(c, MakeList(f.FieldType, elem, found));
            }
        }

        static object Named(FileState st, GameObject owner, string name, Type type)
        {
            GameObject go = FindNamed(st, owner, name);
            if (go == null)
                return null;
            return type == typeof(GameObject) ? go : (object)go.GetComponent(type);
        }

        static GameObject FindNamed(FileState st, GameObject owner, string name)
        {
            Queue<Transform> queue = new Queue<Transform>(owner.transform.m_children);
            while (queue.Count > 0)
            {
                Transform t = queue.Dequeue();
                if (t.name == name)
                    return t.gameObject;
                foreach (Transform child in t.m_children)
                    queue.Enqueue(child);
            }
            foreach (GameObject go in st.all)
                if (go.name == name)
                    return go;
            return null;
        }
    }
}
