/// <summary>
/// One state of a RoomEntity's fsmClass: Enter and Update hand on to the entity's own methods.
/// </summary>
public class RoomEntityState : FsmState<RoomEntity.eFSM_STATE>
{
    public delegate void StateEvent();

    StateEvent m_enter;
    StateEvent m_update;

    public RoomEntityState(RoomEntity.eFSM_STATE _state, StateEvent _enter, StateEvent _update) : base(_state)
    {
        m_enter = _enter;
        m_update = _update;
    }

    public override void Enter()
    {
        if (null != m_enter)
        {
            m_enter();
        }
    }

    public override void Update()
    {
        if (null != m_update)
        {
            m_update();
        }
    }
}
