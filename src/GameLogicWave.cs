/*
 * Wave state: on entry it hides the time-over warning, the danger sound and the ice, light and
 * poison effects, and bumps the base manager's stage wave counter. It then waits for the current
 * stage's end animation. After that it zooms the camera to the start value, advances the logic
 * manager's wave index, opens that wave, resets wave data and shows the ready dialog.
 */
using UnityEngine;

public class GameLogicWave : FsmState<eGAME_LOGIC>
{
    bool m_isAction;
    public GameLogicWave() : base(eGAME_LOGIC.wave)
    {

    }

    public override void Enter()
    {
        m_isAction = false;

        if (UIPlayDlg.instance.timeOverWarning != null)
        {
            UIPlayDlg.instance.timeOverWarning.gameObject.SetActive(false);
        }
        UIPlayDlg.instance.StopDangerSound();
        UIPlayDlg.instance.CloseIceAction();
        UIPlayDlg.instance.CloseLightAction();
        UIPlayDlg.instance.ClosePoisonAction();

        GameBaseMgr.Instance.stageWaveIndex++;
    }

    public override void Update()
    {
        base.Update();

        if (m_isAction)
        {
            return;
        }

        if (MonoSingletonBase<StageMgr>.instance.currentStage.IsEndAni())
        {
            MonoSingletonBase<GameLogicMgr>.instance.SetCameraZoom(MonoSingletonBase<GameLogicMgr>.instance.zoom_start);

            MonoSingletonBase<GameLogicMgr>.instance.SetWaveIdx(MonoSingletonBase<GameLogicMgr>.instance.getWaveIdx + 1);

            MonoSingletonBase<StageMgr>.instance.OpenWave(MonoSingletonBase<GameLogicMgr>.instance.getWaveIdx);

            MonoSingletonBase<GameLogicMgr>.instance.ResetWaveData();

            UIPlayDlg.instance.readyDlg.Open();

            // Latches so the advance runs once per entry, even though the end animation may still
            // report finished on later frames.
            m_isAction = true;
        }
    }


    public override void End()
    {
        base.End();
    }
}
