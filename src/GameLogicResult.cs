/*
 * Result state: on entry it opens the time-over ending if the game was not a success. After a
 * little over two seconds it opens one result dialog, chosen by the current map's kind. m_isResult
 * latches, so the dialog opens only once per entry.
 */
using UnityEngine;
using GameDefine;

public class GameLogicResult : FsmState<eGAME_LOGIC>
{
    float m_time;
    bool m_isResult;
    public GameLogicResult() : base(eGAME_LOGIC.result)
    {
    }

    public override void Enter()
    {
        m_isResult = false;
        m_time = 0;

        if (!MonoSingletonBase<GameLogicMgr>.instance.isSuccess)
        {
            UIPlayDlg.instance.OpenTimeOverEnd();
        }
    }

    public override void Update()
    {
        base.Update();

        if (m_isResult)
        {
            return;
        }

        m_time += Time.deltaTime;

        if (m_time > 2.0f)
        {
            m_isResult = true;

            // Normal and tutorial maps share the standard result dialog, while event stages and
            // clear stages each have their own; any other kind opens nothing.
            if (GameBaseMgr.Instance.getMapRecord.type_kind == eMAP_KIND.normal || GameBaseMgr.Instance.getMapRecord.type_kind == eMAP_KIND.tutorial)
            {
                UIPlayDlg.instance.resultDlg.Open();
            }
            else if (GameBaseMgr.Instance.getMapRecord.type_kind == eMAP_KIND.event_stage)
            {
                UIPlayDlg.instance.eventResultDlg.Open();
            }
            else if (GameBaseMgr.Instance.getMapRecord.type_kind == eMAP_KIND.clear_stage)
            {
                UIPlayDlg.instance.stageClearResultDlg.Open();
            }
        }
    }

    public override void End()
    {
        base.End();
    }
}
