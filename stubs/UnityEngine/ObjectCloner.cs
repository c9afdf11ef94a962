// Engine stand-in: what Object.Instantiate does: a deep copy of a hierarchy with its serialized fields,
// references inside the copied hierarchy pointing at the copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.Events;

namespace UnityEngine
{
    internal static class ObjectCloner
    {
        // The copy keeps its local place under `parent`, or the original's world place as a root.
        internal static Object Clone(Object original, Transform parent)
        {
            if (original == null)
                throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
                return CloneAsset(original);

            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            bool wasAsset = Engine.s_buildingAsset;
            Engine.s_buildingAsset = false;
            Engine.s_suspend++;
            GameObject copy;
            try
            {
                copy = CopyTree(source, map);
                foreach (KeyValuePair<Object, Object> pair in map)
                    if (pair.Key is Component)
                        CopyFields(pair.Key, pair.Value, map, 0);
                copy.name = source.name + "(Clone)";
                Transform t = copy.transform;
                if (parent != null)
                    t.SetParent(parent, false);
                else
                {
                    t.m_localPosition = source.transform.position;
                    t.m_localRotation = source.transform.rotation;
                }
            }
            finally
            {
                Engine.s_suspend--;
                Engine.s_buildingAsset = wasAsset;
            }
            Engine.Refresh(copy);
            return original is GameObject ? copy : map[original];
        }

        // A non-GameObject asset (a material, a texture...): a shallow copy.
        static Object CloneAsset(Object original)
        {
            if (original is Material m)
                return new Material(m);
            // Other assets are copied shallowly, so the copy shares arrays, lists and class
            // objects with the original; Unity's Instantiate copies their serialized data.
            MethodInfo clone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
            return (Object)clone.Invoke(original, null);
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name);
            copy.m_activeSelf = source.m_activeSelf;
            copy.layer = source.layer;
            map[source] = copy;
            foreach (Component c in source.m_components)
            {
                if (c.m_destroyed)
                    continue;
                map[c] = c is Transform ? copy.transform : copy.AddComponent(c.GetType());
            }
            foreach (Transform child in source.transform.m_children)
                if (!child.gameObject.m_destroyed)
                    CopyTree(child.gameObject, map).transform.SetParent(copy.transform, false);
            return copy;
        }

        // Serialized as Unity does it: public or [SerializeField], not static, readonly or [NonSerialized].
        internal static bool IsSerialized(FieldInfo f)
        {
            if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false))
                return false;
            return f.IsPublic || f.IsDefined(typeof(SerializeField), true);
        }

        internal static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (Type t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (IsSerialized(f))
                        yield return f;
        }

        static void CopyFields(object from, object to, Dictionary<Object, Object> map, int depth)
        {
            foreach (FieldInfo f in SerializedFields(from.GetType()))
            {
                // Skipping these leaves the copy with whatever event its own field initializer
                // made, while Unity's Instantiate copies the persistent listeners set in the
                // Inspector.
                if (typeof(UnityEventBase).IsAssignableFrom(f.FieldType) || typeof(Delegate).IsAssignableFrom(f.FieldType))
                    continue;   // listeners are added by code at run time, not copied
                object value;
                if (CopyValue(f.GetValue(from), f.FieldType, map, depth, out value))
                    f.SetValue(to, value);
            }
        }

        static bool CopyValue(object v, Type type, Dictionary<Object, Object> map, int depth, out object result)
        {
            result = v;
            // A null array, list or [Serializable] class field stays null in the copy, where
            // Unity's serializer would make it empty or a new instance.
            if (v == null || type.IsValueType || type == typeof(string))
                return true;
            if (v is Object o)
            {
                Object mapped;
                if (map.TryGetValue(o, out mapped))
                    result = mapped;
                return true;
            }
            // Nesting past depth 7 is not copied, so such a field keeps its initial value in the
            // copy; Unity's serializer stops at a depth of 10.
            if (depth > 7)
                return false;
            if (type.IsArray)
            {
                Array a = (Array)v;
                Array copy = Array.CreateInstance(type.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++)
                {
                    object e;
                    if (CopyValue(a.GetValue(i), type.GetElementType(), map, depth + 1, out e))
                        copy.SetValue(e, i);
                }
                result = copy;
                return true;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(type);
                Type elem = type.GetGenericArguments()[0];
                foreach (object item in (IList)v)
                {
                    object e;
                    CopyValue(item, elem, map, depth + 1, out e);
                    list.Add(e);
                }
                result = list;
                return true;
            }
            // A user's [Serializable] class is copied member by member (framework classes are not Unity's to copy).
            if (type.IsClass && type.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(type)
                && type.Assembly != typeof(object).Assembly && !type.Assembly.GetName().Name.StartsWith("System"))
            {
                // The copy keeps the value's runtime type, so a subclass stays a subclass; Unity's
                // serializer copies by the field's declared type.
                object copy = RuntimeHelpers.GetUninitializedObject(v.GetType());
                CopyFields(v, copy, map, depth + 1);
                result = copy;
                return true;
            }
            return false;
        }
    }
}
