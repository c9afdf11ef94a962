/*
 * Empty input-action state whose Enter does nothing and whose Update and End only call the base
 * FsmState.
 */
using UnityEngine;

public class InputActionBase : FsmState<eINPUT_ACTION>
{
    public InputActionBase(eINPUT_ACTION _state) : base(_state)
    {

    }
    override public void Enter()
    {
    }
    override public void Update()
    {
        base.Update();
    }
    override public void End()
    {
        base.End();
    }
}
