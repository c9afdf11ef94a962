// Engine stand-in: Unity's UnityEventBase: a list of listeners, called in the order added.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public abstract class UnityEventBase
    {
        internal List<Delegate> m_listeners = new List<Delegate>();

    }
}
