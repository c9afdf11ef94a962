// Engine stand-in: Unity's Object: a destroyed object compares equal to null.

namespace UnityEngine
{
    public class Object
    {
        string m_name = "";
        internal bool m_destroyed;

        public string name
        {
            get { Component c = this as Component; return c != null && c.m_go != null ? c.m_go.name : m_name; }
            set { Component c = this as Component; if (c != null && c.m_go != null) c.m_go.name = value; else m_name = value ?? ""; }
        }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }

        public static void Destroy(Object obj, float t)
        {
            if (obj != null)
                Engine.DestroyLater(obj, t);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            // A child object marks its whole root hierarchy to survive loads here, while Unity
            // warns that DontDestroyOnLoad works only for root objects.
            if (go != null)
                go.transform.root.gameObject.m_dontDestroy = true;
        }

        public static Object Instantiate(Object original) { return ObjectCloner.Clone(original, null); }
        public static Object Instantiate(Object original, Transform parent) { return ObjectCloner.Clone(original, parent); }
        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)Instantiate((Object)original, parent);
        }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.m_destroyed; }

        public static bool operator ==(Object x, Object y)
        {
            bool xNull = IsNull(x), yNull = IsNull(y);
            if (xNull || yNull)
                return xNull && yNull;
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y) { return !(x == y); }
        public static implicit operator bool(Object exists) { return !IsNull(exists); }

        public override bool Equals(object other)
        {
            if (other == null)
                return IsNull(this);
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }
    }
}
