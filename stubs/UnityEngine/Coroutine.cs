// Engine stand-in: Unity's Coroutine: a running enumerator (nested ones stacked) and what it waits on.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_owner;
        internal Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
        internal object m_wait;
        internal int m_waitFrame;
        internal bool m_done;

        internal Coroutine() { }
    }
}
