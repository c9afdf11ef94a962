using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// State machine over FsmState: states are added once with AddFsm and kept by their key.
/// </summary>
public class FsmClass<T>
{
    Dictionary<T, FsmState<T>> m_stateList = new Dictionary<T, FsmState<T>>();
    FsmState<T> m_currentState = null;

    public FsmState<T> getCurrentState { get { return m_currentState; } }

    /// <summary>
    /// A state added again under the same key replaces the earlier one.
    /// </summary>
    public void AddFsm(FsmState<T> _state)
    {
        if (null == _state)
        {
            return;
        }
        m_stateList[_state.getState] = _state;
    }

    /// <summary>
    /// Ends the current state and enters the one under _state, even when it is the same state. An
    /// unknown key is logged and leaves the current state running.
    /// </summary>
    public void SetState(T _state)
    {
        FsmState<T> next;
        if (!m_stateList.TryGetValue(_state, out next))
        {
            Debug.LogError("FsmClass::SetState() no state : " + _state);
            return;
        }

        if (null != m_currentState)
        {
            m_currentState.End();
        }
        m_currentState = next;
        m_currentState.Enter();
    }

    public virtual void Update()
    {
        if (null != m_currentState)
        {
            m_currentState.Update();
        }
    }
}
