/*
 * Pauses play by setting GameLogicMgr.instance.isPause after the base dialog opens, and clears it
 * after the base dialog closes. Both steps are skipped where that instance is null, outside a play
 * scene. The button handlers are wired in Awake.
 */
using UnityEngine.UI;

/// <summary>
/// Pause: while open, time, gauge and traps stop; closing resumes; a button goes back to the lobby.
/// </summary>
public class UIPauseDlg : UIBaseDlg
{
    public Button btnClose;
    public Button btnMain;

    public override void Open()
    {
        base.Open();
        if (null != GameLogicMgr.instance)
            GameLogicMgr.instance.isPause = true;
    }

    public override void Close()
    {
        base.Close();
        if (null != GameLogicMgr.instance)
            GameLogicMgr.instance.isPause = false;
    }

    public void OnClick_Close()
    {
        Close();
    }

    void OnClick_Main()
    {
        GameBaseMgr.Instance.OpenMainScene();
    }

    void Awake()
    {
        if (null != btnClose)
        {
            // The close handler is added before the sound here, so the dialog closes first and the
            // sound plays after.
            btnClose.onClick.AddListener(OnClick_Close);
            btnClose.onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
        }
        if (null != btnMain)
        {
            btnMain.onClick.AddListener(OnClick_Main);
            btnMain.onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
        }
    }
}
