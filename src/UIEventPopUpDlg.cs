using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The lobby's event popup: shows the current event window (Define.eventStageIndex); its start
/// button claims the window for today and plays the window's event stages.
/// </summary>
public class UIEventPopUpDlg : UIBaseDlg
{
    public Button btnStart;
    public Button btnClose;
    public Text textStage;

    public override void Open()
    {
        base.Open();

        if (null != textStage)
        {
            textStage.text = string.Format(XcSingleton<TableMgr>.Instance.stringTable.GetText(131), Define.eventStageIndex);
        }
    }

    public void OnClick_Close()
    {
        UIMainDlg.Instance.CloseCurtain();
        Close();
    }

    void OnClick_Start()
    {
        // The claim uses the server clock, the one UIEventDlg compares against.
        XcSingleton<GameInfoMgr>.Instance.gameData.SetEventCheck(Define.eventStageIndex, HttpMgr.Instance.GetCurrentTime());
        XcSingleton<GameInfoMgr>.Instance.gameData.Save();

        Close();
        GameBaseMgr.Instance.OpenEventStageScene(Define.eventStageIndex);
    }

    void Awake()
    {
        if (null != btnStart)
        {
            btnStart.onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
            btnStart.onClick.AddListener(OnClick_Start);
        }

        if (null != btnClose)
        {
            btnClose.onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
            btnClose.onClick.AddListener(OnClick_Close);
        }
    }
}
