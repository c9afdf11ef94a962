// Engine stand-in: Unity's UnityEvent<T0>.
using System;

namespace UnityEngine.Events
{
    public abstract class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { m_listeners.Add(call); }

        public void Invoke(T0 arg0)
        {
            foreach (Delegate d in m_listeners.ToArray())
                ((UnityAction<T0>)d)(arg0);
        }
    }
}
