/*
 * State for the game-logic machine that closes the play curtain on entry, then starts the next
 * event stage once the curtain animation has stopped.
 */
using UnityEngine;

public class GameLogicEventChange : FsmState<eGAME_LOGIC>
{
    public GameLogicEventChange() : base(eGAME_LOGIC.evnet_change)
    {
    }

    public override void Enter()
    {
        UIPlayDlg.instance.CloseCurtain();
    }

    public override void Update()
    {
        base.Update();

        if (UIPlayDlg.instance.IsCurtainAniStop())
        {
            GameBaseMgr.Instance.NextEventStageStart();
        }
    }

    public override void End()
    {
        base.End();
    }
}
