// Engine stand-in: the engine's own bookkeeping: live objects, the script lifecycle, coroutines, destroys.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        internal const int AWAKE = 0, ON_ENABLE = 1, START = 2, UPDATE = 3, LATE_UPDATE = 4, ON_DISABLE = 5, ON_DESTROY = 6;
        static readonly string[] s_methodNames = { "Awake", "OnEnable", "Start", "Update", "LateUpdate", "OnDisable", "OnDestroy" };
        static readonly Dictionary<Type, MethodInfo[]> s_methods = new Dictionary<Type, MethodInfo[]>();

        internal static List<GameObject> s_objects = new List<GameObject>();        // live objects, creation order
        internal static List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
        static List<Coroutine> s_coroutines = new List<Coroutine>();
        static List<KeyValuePair<Object, float>> s_pendingDestroy = new List<KeyValuePair<Object, float>>();
        internal static int s_suspend;          // > 0 while a scene or copy is being built: no Awake yet
        internal static bool s_buildingAsset;   // objects made now are prefab assets, never live

        internal static void Register(GameObject go)
        {
            if (s_buildingAsset)
                go.m_isAsset = true;
            else
                s_objects.Add(go);
        }

        internal static void Added(MonoBehaviour mb)
        {
            if (mb.gameObject.m_isAsset)
                return;
            s_behaviours.Add(mb);
            RefreshBehaviour(mb);
        }

        static MethodInfo[] MethodsOf(Type type)
        {
            MethodInfo[] found;
            if (s_methods.TryGetValue(type, out found))
                return found;
            found = new MethodInfo[s_methodNames.Length];
            for (int i = 0; i < found.Length; i++)
                for (Type t = type; t != null && t != typeof(MonoBehaviour) && found[i] == null; t = t.BaseType)
                    found[i] = t.GetMethod(s_methodNames[i], BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            s_methods[type] = found;
            return found;
        }

        // Calls a script's message method, if it has one; an exception is logged and the caller goes on.
        internal static void Call(MonoBehaviour mb, int which)
        {
            MethodInfo m = MethodsOf(mb.GetType())[which];
            if (m == null)
                return;
            try
            {
                object r = m.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, null, null);
                // Any message method that returns an enumerator runs as a coroutine here; Unity
                // does this only for some of them, such as Start, and not for Awake or Update.
                if (r is IEnumerator e)
                    mb.StartCoroutine(e);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        // Brings the object and its children in line with their active state: Awake, OnEnable, OnDisable.
        internal static void Refresh(GameObject go)
        {
            if (s_suspend > 0 || go.m_isAsset || go.m_destroyed)
                return;
            foreach (Component c in go.m_components.ToArray())
                if (c is MonoBehaviour mb)
                    RefreshBehaviour(mb);
            foreach (Transform child in go.transform.m_children.ToArray())
                Refresh(child.gameObject);
        }

        internal static void RefreshBehaviour(MonoBehaviour mb)
        {
            GameObject go = mb.gameObject;
            if (s_suspend > 0 || go.m_isAsset || mb.m_destroyed)
                return;
            if (!mb.m_awoken && go.activeInHierarchy)
            {
                mb.m_awoken = true;
                Call(mb, AWAKE);
            }
            bool active = go.activeInHierarchy;
            bool on = active && mb.m_enabled && mb.m_awoken && !mb.m_destroyed;
            if (on != mb.m_on)
            {
                mb.m_on = on;
                Call(mb, on ? ON_ENABLE : ON_DISABLE);
            }
            if (!active)
                StopCoroutines(mb);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine co = new Coroutine();
            co.m_owner = owner;
            co.m_stack.Push(routine);
            s_coroutines.Add(co);
            Advance(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine co in s_coroutines)
                if (ReferenceEquals(co.m_owner, owner))
                    co.m_done = true;
        }

        // Runs the coroutine until it waits on something or ends.
        static void Advance(Coroutine co)
        {
            while (co.m_stack.Count > 0 && !co.m_done)
            {
                IEnumerator top = co.m_stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    co.m_done = true;
                    return;
                }
                if (co.m_done)
                    return;
                if (!more)
                {
                    co.m_stack.Pop();
                    continue;
                }
                if (top.Current is IEnumerator inner)
                {
                    co.m_stack.Push(inner);
                    continue;
                }
                co.m_wait = top.Current;
                co.m_waitFrame = Time.frameCount;
                return;
            }
            co.m_done = true;
        }

        static bool Ready(Coroutine co, bool endOfFrame)
        {
            object w = co.m_wait;
            if (w is WaitForEndOfFrame)
                return endOfFrame;
            if (endOfFrame || Time.frameCount <= co.m_waitFrame)
                return false;
            if (w is WWW www)
                return www.isDone;
            if (w is Coroutine c)
                return c.m_done;
            // Every other yielded value, null included, resumes on the next frame here, while
            // Unity holds a timed wait until its seconds have passed.
            return true;
        }

        static void StepCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in s_coroutines.ToArray())
                if (!co.m_done && Ready(co, endOfFrame))
                    Advance(co);
            s_coroutines.RemoveAll(c => c.m_done);
        }

        internal static void RunFrame()
        {
            Input.BeginFrame();
            MonoBehaviour[] list = s_behaviours.ToArray();
            foreach (MonoBehaviour mb in list)
                if (mb.m_on && !mb.m_started && !mb.m_destroyed)
                {
                    mb.m_started = true;
                    Call(mb, START);
                }
            foreach (MonoBehaviour mb in list)
                if (mb.m_on && mb.m_started && !mb.m_destroyed)
                    Call(mb, UPDATE);
            Contacts.Step();
            StepCoroutines(false);
            foreach (MonoBehaviour mb in list)
                if (mb.m_on && mb.m_started && !mb.m_destroyed)
                    Call(mb, LATE_UPDATE);
            StepCoroutines(true);
            foreach (KeyValuePair<Object, float> p in s_pendingDestroy.ToArray())
                if (p.Value <= Time.time)
                {
                    s_pendingDestroy.Remove(p);
                    DestroyNow(p.Key);
                }
            Purge();
            Host.LoadPendingScene();
            Time.Advance();
        }

        internal static void DestroyLater(Object obj, float delay)
        {
            s_pendingDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.m_destroyed)
                return;
            // A Transform passed alone is left in place here without a word; Unity also keeps it
            // but logs an error.
            if (obj is GameObject go)
            {
                Transform parent = go.transform.m_parent;
                if (parent != null)
                    parent.m_children.Remove(go.transform);
                DestroyTree(go);
            }
            else if (obj is Component c && !(obj is Transform))
            {
                Finish(c);
                c.gameObject.m_components.Remove(c);
            }
            else if (!(obj is Component))
                obj.m_destroyed = true;   // an asset: a texture, a material...
        }

        static void DestroyTree(GameObject go)
        {
            foreach (Component c in go.m_components.ToArray())
                Finish(c);
            foreach (Transform child in go.transform.m_children.ToArray())
                DestroyTree(child.gameObject);
            go.m_destroyed = true;
        }

        // A component's end: OnDisable if enabled, OnDestroy if it woke, then it counts as null.
        static void Finish(Component c)
        {
            if (c is MonoBehaviour mb && !mb.m_destroyed)
            {
                if (mb.m_on)
                {
                    mb.m_on = false;
                    Call(mb, ON_DISABLE);
                }
                StopCoroutines(mb);
                if (mb.m_awoken)
                    Call(mb, ON_DESTROY);
            }
            c.m_destroyed = true;
        }

        internal static void Purge()
        {
            s_objects.RemoveAll(o => o.m_destroyed);
            s_behaviours.RemoveAll(b => b.m_destroyed);
        }
    }
}
