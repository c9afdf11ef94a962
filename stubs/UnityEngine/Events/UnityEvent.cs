// Engine stand-in: Unity's UnityEvent.
using System;

namespace UnityEngine.Events
{
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { m_listeners.Add(call); }

        /// <summary>
        /// No inspector-set listeners here, unlike Unity.
        /// </summary>
        public void Invoke()
        {
            foreach (Delegate d in m_listeners.ToArray())
                ((UnityAction)d)();
        }
    }
}
