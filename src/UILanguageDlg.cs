/*
 * Language picker in which each handler stores one SystemLanguage in the game data, saves it, and
 * closes the dialog. Awake wires the close button, pairs language buttons with handlers by index,
 * and hides each entry of androidHideList.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class UILanguageDlg : UIBaseDlg
{
    public Button btnClose;

    /// <summary>
    /// Deactivated in Awake with no platform check.
    /// </summary>
    public GameObject[] androidHideList;

    /// <summary>
    /// The language buttons, in the order of the handlers wired in Awake.
    /// </summary>
    public Button[] btnLanguageList;

    /// <summary>
    /// Saving right after SetLanguage stores the choice before the dialog closes; every handler
    /// below repeats these three steps.
    /// </summary>
    public void OnClick_Vietnamese()
    {
        // Text driven by UIShowText refreshes on the next frame, because it compares the stored
        // language with the one it last applied.
        XcSingleton<GameInfoMgr>.Instance.gameData.SetLanguage(SystemLanguage.Vietnamese);
        XcSingleton<GameInfoMgr>.Instance.gameData.Save();
        Close();
    }
    public void OnClick_English()
    {
        XcSingleton<GameInfoMgr>.Instance.gameData.SetLanguage(SystemLanguage.English);
        XcSingleton<GameInfoMgr>.Instance.gameData.Save();
        Close();
    }
    public void OnClick_Japanese()
    {
        XcSingleton<GameInfoMgr>.Instance.gameData.SetLanguage(SystemLanguage.Japanese);
        XcSingleton<GameInfoMgr>.Instance.gameData.Save();
        Close();
    }
    public void OnClick_Korean()
    {
        XcSingleton<GameInfoMgr>.Instance.gameData.SetLanguage(SystemLanguage.Korean);
        XcSingleton<GameInfoMgr>.Instance.gameData.Save();
        Close();
    }
    public void OnClick_ChineseSimplified()
    {
        XcSingleton<GameInfoMgr>.Instance.gameData.SetLanguage(SystemLanguage.ChineseSimplified);
        XcSingleton<GameInfoMgr>.Instance.gameData.Save();
        Close();
    }
    public void OnClick_ChineseTraditional()
    {
        XcSingleton<GameInfoMgr>.Instance.gameData.SetLanguage(SystemLanguage.ChineseTraditional);
        XcSingleton<GameInfoMgr>.Instance.gameData.Save();
        Close();
    }
    public void OnClick_Portuguese()
    {
        XcSingleton<GameInfoMgr>.Instance.gameData.SetLanguage(SystemLanguage.Portuguese);
        XcSingleton<GameInfoMgr>.Instance.gameData.Save();
        Close();
    }
    public void OnClick_Russian()
    {
        XcSingleton<GameInfoMgr>.Instance.gameData.SetLanguage(SystemLanguage.Russian);
        XcSingleton<GameInfoMgr>.Instance.gameData.Save();
        Close();
    }
    public void OnClick_German()
    {
        XcSingleton<GameInfoMgr>.Instance.gameData.SetLanguage(SystemLanguage.German);
        XcSingleton<GameInfoMgr>.Instance.gameData.Save();
        Close();
    }
    public void OnClick_French()
    {
        XcSingleton<GameInfoMgr>.Instance.gameData.SetLanguage(SystemLanguage.French);
        XcSingleton<GameInfoMgr>.Instance.gameData.Save();
        Close();
    }
    public void OnClick_Spanish()
    {
        XcSingleton<GameInfoMgr>.Instance.gameData.SetLanguage(SystemLanguage.Spanish);
        XcSingleton<GameInfoMgr>.Instance.gameData.Save();
        Close();
    }

    /// <summary>
    /// 초기화
    /// </summary>
    void Awake()
    {
        // The close button plays the sound and closes without changing the language.
        if (null != btnClose)
        {
            btnClose.onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
            btnClose.onClick.AddListener(Close);
        }

        if (null != btnLanguageList)
        {
            // The order here fixes the button mapping: element 0 is English and element 10 is
            // Vietnamese.
            UnityAction[] actions = { OnClick_English, OnClick_Korean, OnClick_Japanese, OnClick_ChineseSimplified, OnClick_ChineseTraditional,
                OnClick_German, OnClick_French, OnClick_Spanish, OnClick_Portuguese, OnClick_Russian, OnClick_Vietnamese };
            // Both bounds stop at the shorter array, so extra buttons get no handler and extra
            // handlers go unused; a null element would throw.
            for (int i = 0; i < btnLanguageList.Length && i < actions.Length; i++)
            {
                // The sound listener is added before the language action, so it runs first.
                btnLanguageList[i].onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
                btnLanguageList[i].onClick.AddListener(actions[i]);
            }
        }

        if(null != androidHideList)
        {
            for (int i = 0; i < androidHideList.Length; i++ )
            {
                // Empty slots are skipped.
                if (null == androidHideList[i])
                    continue;

                androidHideList[i].SetActive(false);
            }
        }
    }
}
