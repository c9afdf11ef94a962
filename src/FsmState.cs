/// <summary>
/// One state of an FsmClass, known by its key. Enter, Update and End do nothing unless overridden.
/// </summary>
public class FsmState<T>
{
    T m_state;

    public FsmState(T _state)
    {
        m_state = _state;
    }

    public T getState { get { return m_state; } }

    public virtual void Enter()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void End()
    {
    }
}
