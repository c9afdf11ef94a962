// Engine stand-in: the part of Unity's physics that the game uses: OnTriggerEnter(Collider) on the scripts
// of both objects when a trigger collider's bounds start to overlap another collider's (no rigid bodies).
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Contacts
    {
        static HashSet<(Collider, Collider)> s_touching = new HashSet<(Collider, Collider)>();

        static bool Live(Collider c)
        {
            return c.enabled && !c.m_destroyed && !c.gameObject.m_destroyed && c.gameObject.activeInHierarchy;
        }

        static bool Overlap(Bounds a, Bounds b)
        {
            return a.min.x <= b.max.x && b.min.x <= a.max.x && a.min.y <= b.max.y && b.min.y <= a.max.y
                && a.min.z <= b.max.z && b.min.z <= a.max.z;
        }

        /// <summary>
        /// This runs once per frame, after Update. Unity runs trigger messages in its physics step,
        /// before Update, as often as the fixed timestep asks.
        /// </summary>
        internal static void Step()
        {
            List<Collider> all = new List<Collider>();
            foreach (GameObject go in Engine.s_objects)
                foreach (Component c in go.m_components)
                    if (c is Collider col && Live(col))
                        all.Add(col);

            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            List<(Collider, Collider)> entered = new List<(Collider, Collider)>();
            foreach (Collider trigger in all)
            {
                if (!trigger.isTrigger)
                    continue;
                foreach (Collider other in all)
                {
                    if (other == trigger || other.gameObject == trigger.gameObject || (other.isTrigger && now.Contains((other, trigger))))
                        continue;
                    if (!Overlap(trigger.bounds, other.bounds))
                        continue;
                    now.Add((trigger, other));
                    if (!s_touching.Contains((trigger, other)) && !s_touching.Contains((other, trigger)))
                        entered.Add((trigger, other));
                }
            }
            s_touching = now;

            foreach ((Collider a, Collider b) in entered)
            {
                Send(a.gameObject, b);
                Send(b.gameObject, a);
            }
        }

        static void Send(GameObject _go, Collider _other)
        {
            foreach (Component c in _go.m_components.ToArray())
            {
                // Only scripts that are switched on get the message here; Unity sends trigger
                // messages to disabled scripts too.
                if (!(c is MonoBehaviour mb) || !mb.m_on)
                    continue;
                MethodInfo m = mb.GetType().GetMethod("OnTriggerEnter", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new[] { typeof(Collider) }, null);
                if (m == null)
                    continue;
                try
                {
                    m.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, new object[] { _other }, null);
                }
                catch (System.Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }
    }
}
