/*
 * Shows a regular stage's result panel and applies its outcome. Open shuts the play screen's trap,
 * countdown and warning widgets and shows the success or failure object sets. On success it
 * advances the saved stage progress when this stage is the furthest one reached, and only then
 * grants that stage's reward. A reward can be gold, seed, a character, or a time, trap or find
 * skill count shown in the matching text. gameData is saved once at the end of the success path.
 * Button wiring, the delayed result sound and the screenshot share follow the same pattern as the
 * event result panel.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class UIStageClearResultDlg : MonoBehaviour 
{
    /// <summary>
    /// Open sets every element of both arrays, so none may be left unassigned.
    /// </summary>
    public GameObject[] success;
    public GameObject[] failed;

    public Button btnMain;
    public Button btnRoom;
    public Button btnRePlay;
    public Button btnScreenShot;

    public GameObject imgRewardChar;
    public GameObject attachRewardChar;
    public Text textRewardGold;
    public GameObject imgRewardGold;
    public Text textRewardCash;
    public GameObject imgRewardCash;

    /// <summary>
    /// Open sets all three texts to "0" and overwrites only the one matching a skill reward.
    /// </summary>
    public Text textTrap;
    public Text textFind;
    public Text textTime;

    private float m_soundTime;
    private bool m_isPlayedSoudn;
    private bool m_success;

    public bool isOpen
    {
        get { return gameObject.activeSelf;  }
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }

    public void Open()
    {
        // Cleared before the panel is shown; Open sets them to "0" further down.
        textTime.text = string.Empty;
        textFind.text = string.Empty;
        textTrap.text = string.Empty;

        gameObject.SetActive(true);
        UIPlayDlg.instance.StopTrap();
        UIPlayDlg.instance.readyCount_poison.Close();
        UIPlayDlg.instance.readyCount_ice.Close();
        UIPlayDlg.instance.readyCount_light.Close();
        UIPlayDlg.instance.readyCount_heart.Close();
        UIPlayDlg.instance.CloseTimeOverWaring();    

        UIPlayDlg.instance.CloseCurtain();
        UIPlayDlg.instance.StopTrap();

        // Open resets these three fields so that Update plays the matching result sound once, a
        // little over a second later.
        bool is_success = MonoSingletonBase<GameLogicMgr>.instance.isSuccess;
        m_success = is_success;
        m_soundTime = 0.0f;
        m_isPlayedSoudn = false;
        for (int i=0; i<success.Length; ++i)
        {
            success[i].SetActive(is_success);
        }
        for (int i = 0; i < failed.Length; ++i)
        {
            failed[i].SetActive(!is_success);
        }

        textTime.text = "0";
        textFind.text = "0";
        textTrap.text = "0";

        // Starts as null so that failures also fall through to the block that hides the reward
        // images.
        RewardRecordData reward_data = null;
        if (is_success)
        {
            reward_data = GameBaseMgr.GetRewardRecordData(3, GameBaseMgr.Instance.getMapRecord.type_kind, GameBaseMgr.Instance.getMapRecord.type_index);

            bool is_save = false;
            // Progress advances only when the saved index is at or below this stage's index. With
            // a saved index of 5, clearing stage 5 stores 6 and marks the stage clear. With a
            // saved index of 6, replaying stage 3 takes the else branch.
            if (XcSingleton<GameInfoMgr>.Instance.gameData.getStageIdx <= GameBaseMgr.Instance.getMapRecord.type_index)
            {
                is_save = true;

                XcSingleton<GameInfoMgr>.Instance.gameData.SetStageIdx(GameBaseMgr.Instance.getMapRecord.type_index + 1);
                GameBaseMgr.Instance.isStageClear = true;
            }
            else
            {
                // A replayed stage grants and shows no reward.
                reward_data = null;
            }

            if (reward_data != null)
            {
                switch (reward_data.rewardType)
                {
                    case eREWARD_TYPE.gold:
                        // Gold and seed are added here but are saved only once, by the Save below.
                        if (null != textRewardGold)
                        {
                            textRewardGold.text = MathUtil.GetGoldString(reward_data.amount);
                        }
                        XcSingleton<GameInfoMgr>.Instance.gameData.AddGold(reward_data.amount);
                        is_save = true;
                        break;
                    case eREWARD_TYPE.seed:
                        if (null != textRewardCash)
                        {
                            textRewardCash.text = MathUtil.GetGoldString(reward_data.amount);
                        }
                        XcSingleton<GameInfoMgr>.Instance.gameData.AddSeed(reward_data.amount);
                        is_save = true;
                        break;
                    case eREWARD_TYPE.user:
                        {
                            // amount is an entity key. collectData is saved here on its own, since
                            // is_save covers only gameData.
                            EntityRecord er = XcSingleton<TableMgr>.Instance.entityTable.GetRecord(reward_data.amount);
                            if (er != null)
                            {
                                GameObject obj = ResUtil.CreateGameObject(er.path, attachRewardChar.transform);
                                ResUtil.SetChildLayer(obj.transform, "UI");
                                obj.transform.localScale = new Vector3(100.0f, 100.0f, 100.0f);
                                XcSingleton<GameInfoMgr>.Instance.collectData.AddCollectData(reward_data.amount);
                                XcSingleton<GameInfoMgr>.Instance.collectData.Save();

                                GameBaseMgr.Instance.rewardCollectIndex = reward_data.amount;
                            }
                        }
                        break;

                    // Each skill reward writes its amount into its own text, which leaves the
                    // other two showing "0".
                    case eREWARD_TYPE.time:
                        textTime.text = reward_data.amount.ToString();
                        XcSingleton<GameInfoMgr>.Instance.gameData.AddSkill_time(reward_data.amount);
                        is_save = true;
                        break;

                    case eREWARD_TYPE.trap:
                        textTrap.text = reward_data.amount.ToString();
                        XcSingleton<GameInfoMgr>.Instance.gameData.AddSkill_trap(reward_data.amount);
                        is_save = true;
                        break;

                    case eREWARD_TYPE.find:
                        textFind.text = reward_data.amount.ToString();
                        XcSingleton<GameInfoMgr>.Instance.gameData.AddSkill_find(reward_data.amount);
                        is_save = true;
                        break;
                }

                // Only the image matching the reward type ends up active. Skill rewards leave all
                // three images off.
                if (null != imgRewardGold)
                {
                    imgRewardGold.SetActive(reward_data.rewardType == eREWARD_TYPE.gold);
                }

                if (null != imgRewardCash)
                {
                    imgRewardCash.SetActive(reward_data.rewardType == eREWARD_TYPE.seed);
                }

                if (null != imgRewardChar)
                {
                    imgRewardChar.SetActive(reward_data.rewardType == eREWARD_TYPE.user);
                }
            }

            // is_save is true from the progress advance, so a first clear is always saved.
            if (is_save)
            {
                XcSingleton<GameInfoMgr>.Instance.gameData.Save();
            }
        }

        // A failure, a replay or a stage without a reward record shows no reward image.
        if (null == reward_data)
        {
            if (null != imgRewardGold)
            {
                imgRewardGold.SetActive(false);
            }

            if (null != imgRewardCash)
            {
                imgRewardCash.SetActive(false);
            }

            if (null != imgRewardChar)
            {
                imgRewardChar.SetActive(false);
            }
        }

        // Integer Random.Range(0, 100) returns 0 to 99, so this is a 25 in 100 chance. The popup
        // opens only without IsAdsHave and without a tutorial popup instance.
        if (false == InappMgr.Instance.IsAdsHave() && null == MonoSingletonBase<UITutorialPopupDlg>.instance && 25 > Random.Range(0, 100))
        {
            AdMgr.Instance.OpenPopup();
        }

        SoundMgr.Instance.CloseBgm();

        // Reports Define's event replay count minus one.
        AnalyticsMgr.Instance.GameEventResult(GameBaseMgr.Instance.getMapRecord.type_index, is_success, XcSingleton<Define>.Instance.replay_event_count - 1);
    }
    
    /// <summary>
    /// Shows the loading indicator, then sends the saveGameData request through HttpMgr.
    /// </summary>
    public void OnEventSave()
    {
        MonoSingletonBase<UIMsgBoxMgr>.instance.OpenLoading();
        HttpMgr.Instance.SendHttp(HttpMgr.Instance.saveGameData);
    }

    #region BUTTON_EVENT
    /// <summary>
    /// The main button opens the stage room scene.
    /// </summary>
    public void OnClick_menu()
    {
        GameBaseMgr.Instance.OpenStageRoomScene();
    }

    void OnClick_room()
    {
        GameBaseMgr.Instance.OpenRoomScene();
    }

    /// <summary>
    /// Costs replay count times the per-replay gold, and returns with no feedback when gold is
    /// short. After paying, it opens the event stage scene for eventStageGroupIndex and then raises
    /// the count.
    /// </summary>
    void OnClick_Replay()
    {
        long need_gold = XcSingleton<Define>.Instance.replay_event_count * XcSingleton<Define>.Instance.need_replay_event_gold;
        if (XcSingleton<GameInfoMgr>.Instance.gameData.getGold < need_gold)
        {
            return;
        }

        XcSingleton<GameInfoMgr>.Instance.gameData.AddGold(-need_gold);
        XcSingleton<GameInfoMgr>.Instance.gameData.Save();

        GameBaseMgr.Instance.OpenEventStageScene(GameBaseMgr.Instance.eventStageGroupIndex);

        XcSingleton<Define>.Instance.replay_event_count += 1;
    }

    /// <summary>
    /// Waits for the end of the frame so the finished frame is read into an RGB24 texture. The
    /// texture is destroyed once the share call returns.
    /// </summary>
    IEnumerator PostScreenshot()
    {
        yield return new WaitForEndOfFrame();

        int width = Screen.width;
        int height = Screen.height;
        Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);
        tex.ReadPixels(new Rect(0.0f, 0.0f, width, height), 0, 0);
        tex.Apply();
        AndroidSocialGate.StartShareIntent("LiberVember", Define.review_url, tex, string.Empty);
        Destroy(tex);
    }

    void OnClick_ScreenShot()
    {
        // Nothing is captured when the permission check fails.
        if (PermisstionsMgr.Instance.CheckPermission() == false) return;
        StartCoroutine(PostScreenshot());
    }
    #endregion

    // Use this for initialization
    void Awake () 
    {
        // The click sound is added before each action so it plays first. The screenshot button has
        // no click sound, and unassigned buttons are skipped.
        if (null != btnMain)        
        {
            btnMain.onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
            btnMain.onClick.AddListener(OnClick_menu);
        }

        if (null != btnRoom)
        {
            btnRoom.onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
            btnRoom.onClick.AddListener(OnClick_room);
        }

        if (null != btnRePlay)
        {
            btnRePlay.onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
            btnRePlay.onClick.AddListener(OnClick_Replay);
        }

        if (null != btnScreenShot)
        {
            btnScreenShot.onClick.AddListener(OnClick_ScreenShot);
        }
	}

    /// <summary>
    /// Adds scaled frame time after Open resets the timer, plays the sound once the total passes
    /// one second, and then stops counting.
    /// </summary>
    void Update()
    {
        if(!m_isPlayedSoudn) {
            m_soundTime += Time.deltaTime;
            if( m_soundTime > 1.0f ) {
                if( m_success ) {
                    SoundMgr.Instance.PlayEffectSound("sound/play_result_successx3");
                }
                else {
                    SoundMgr.Instance.PlayEffectSound("sound/play_result_fail");
                }
                m_isPlayedSoudn = true;
            }
        }
    }
}
