/*
 * Shows an event stage's result panel and applies its outcome. Open shuts the play screen's trap,
 * countdown and warning widgets and shows the success or failure object sets from GameLogicMgr. On
 * success it grants and displays the reward for the current map record. It may then raise a save
 * prompt or an ad popup. Open resets the fields that Update reads, so the result sound plays once
 * per opening, about a second later. Awake wires the buttons: replay charges gold that grows with
 * Define's replay count, and the screenshot button shares a capture of the screen.
 */
using System.Collections;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class UIEventResultDlg : MonoBehaviour 
{
    /// <summary>
    /// Open sets every element of this array and of failed, so each element must be assigned; the
    /// success set is shown only on success and the failed set only on failure.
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

    public GameObject star3Effect;

    public Text textNeedRePlayGold;

    /// <summary>
    /// Seconds that Update adds up after Open resets this to zero; the result sound waits until it
    /// passes 1.0.
    /// </summary>
    private float m_soundTime;
    /// <summary>
    /// Set once the result sound has played, which stops Update counting until the next Open resets
    /// it.
    /// </summary>
    private bool m_isPlayedSoudn;
    /// <summary>
    /// Copied from the outcome in Open so that Update picks the matching sound.
    /// </summary>
    private bool m_success;

    /// <summary>
    /// Reads activeSelf, so this is true while this object is enabled, even under an inactive
    /// parent.
    /// </summary>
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
        gameObject.SetActive(true);

        // Hidden first so that it shows only when the success branch turns it on again.
        star3Effect.SetActive(false);

        UIPlayDlg.instance.StopTrap();
        UIPlayDlg.instance.readyCount_poison.Close();
        UIPlayDlg.instance.readyCount_ice.Close();
        UIPlayDlg.instance.readyCount_light.Close();
        UIPlayDlg.instance.readyCount_heart.Close();

        UIPlayDlg.instance.CloseTimeOverWaring();

        // Read before the rewards are granted so that the comparison further down can tell whether
        // the stage group level rose during Open.
        int old_level = XcSingleton<GameInfoMgr>.Instance.GetStageGroupLevel();

        UIPlayDlg.instance.CloseCurtain();
        UIPlayDlg.instance.StopTrap();

        // Shows the same product that OnClick_Replay charges: with 100 gold per replay and a count
        // of 2, the text shows 200.
        textNeedRePlayGold.text = MathUtil.GetGoldString(XcSingleton<Define>.Instance.need_replay_event_gold * XcSingleton<Define>.Instance.replay_event_count);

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

        if (is_success)
        {
            star3Effect.SetActive(true);

            // When no record is found, nothing is granted and the three reward images keep
            // whatever state they had.
            RewardRecordData reward_data = GameBaseMgr.GetRewardRecordData(3, GameBaseMgr.Instance.getMapRecord.type_kind, GameBaseMgr.Instance.getMapRecord.type_index);
            if (reward_data != null)
            {
                switch (reward_data.rewardType)
                {
                    case eREWARD_TYPE.gold:
                        textRewardGold.text = MathUtil.GetGoldString(reward_data.amount);
                        // Each currency reward is added and saved right away.
                        XcSingleton<GameInfoMgr>.Instance.gameData.AddGold(reward_data.amount);
                        XcSingleton<GameInfoMgr>.Instance.gameData.Save();
                        break;
                    case eREWARD_TYPE.seed:
                        textRewardCash.text = MathUtil.GetGoldString(reward_data.amount);
                        XcSingleton<GameInfoMgr>.Instance.gameData.AddSeed(reward_data.amount);
                        XcSingleton<GameInfoMgr>.Instance.gameData.Save();
                        break;
                    case eREWARD_TYPE.user:
                        {
                            // For a character reward, amount is a key into the entity table, not a
                            // quantity. When no record matches, nothing is spawned or collected,
                            // but imgRewardChar is still turned on below.
                            EntityRecord er = XcSingleton<TableMgr>.Instance.entityTable.GetRecord(reward_data.amount);
                            if (er != null)
                            {
                                // The model is parented to attachRewardChar and scaled a
                                // hundredfold on every axis.
                                GameObject obj = ResUtil.CreateGameObject(er.path, attachRewardChar.transform);
                                ResUtil.SetChildLayer(obj.transform, "UI");
                                obj.transform.localScale = new Vector3(100.0f, 100.0f, 100.0f);
                                XcSingleton<GameInfoMgr>.Instance.collectData.AddCollectData(reward_data.amount);
                                XcSingleton<GameInfoMgr>.Instance.collectData.Save();

                                GameBaseMgr.Instance.rewardCollectIndex = reward_data.amount;
                            }
                        }
                        break;
                }

                // Only the image matching the reward type ends up active.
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
        }
        else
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

        SoundMgr.Instance.CloseBgm();

        // When the level rose, the message box joins strings 24 and 45 and offers OK/Cancel with
        // OnEventSave as its callback while HttpMgr is initialized. Otherwise it shows string 24
        // with an OK button only.
        if (old_level < XcSingleton<GameInfoMgr>.Instance.GetStageGroupLevel())
        {
            if (HttpMgr.Instance.isInit)
            {
                StringBuilder temp_sb = new StringBuilder();
                temp_sb.Append(XcSingleton<TableMgr>.Instance.stringTable.GetText(24));
                temp_sb.Append(XcSingleton<TableMgr>.Instance.stringTable.GetText(45));
                MonoSingletonBase<UIMsgBoxMgr>.instance.OpenMsgBox(temp_sb.ToString(), UIMsgBox.eBTN_TYPE.OK_CANCEL_BTN, UIMsgBoxMgr.eMSG_BOX_TYPE.normal, this.OnEventSave);
            }
            else
            {
                MonoSingletonBase<UIMsgBoxMgr>.instance.OpenMsgBox(XcSingleton<TableMgr>.Instance.stringTable.GetText(24), UIMsgBox.eBTN_TYPE.OK_BTN, UIMsgBoxMgr.eMSG_BOX_TYPE.normal);
            }
        }

        // Integer Random.Range(0, 100) returns 0 to 99, so the ad popup has a 25 in 100 chance. It
        // opens only when IsAdsHave is false and no tutorial popup instance exists.
        if (false == InappMgr.Instance.IsAdsHave() && null == MonoSingletonBase<UITutorialPopupDlg>.instance && 25 > Random.Range(0, 100))
        {
            AdMgr.Instance.OpenPopup();
        }

        // Reports the replay count minus one, so a count of 1 reports 0.
        AnalyticsMgr.Instance.GameEventResult(GameBaseMgr.Instance.getMapRecord.type_index, is_success, XcSingleton<Define>.Instance.replay_event_count - 1);
    }

    /// <summary>
    /// Callback of the level-up message box: it shows the loading indicator, then sends the
    /// saveGameData request.
    /// </summary>
    public void OnEventSave()
    {
        MonoSingletonBase<UIMsgBoxMgr>.instance.OpenLoading();
        HttpMgr.Instance.SendHttp(HttpMgr.Instance.saveGameData); 
    }

    #region BUTTON_EVENT
    public void OnClick_menu()
    {
        GameBaseMgr.Instance.OpenMainScene();
    }

    void OnClick_room()
    {
        GameBaseMgr.Instance.OpenRoomScene();
    }

    /// <summary>
    /// With too little gold this returns with no feedback. Otherwise it charges and saves, opens
    /// the scene, then raises the count. Starting at a count of 1 with 100 gold per replay,
    /// successive replays cost 100, 200 and 300.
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
    /// Waiting for the end of the frame lets the whole frame, this panel included, finish
    /// rendering. Only then does ReadPixels copy the full screen into an RGB24 texture without
    /// mipmaps, and Apply upload it. The texture is destroyed as soon as the share call returns.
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
        // PlayBtnSound is added before each action, so the click sound comes first. The screenshot
        // button gets no click sound, and buttons left unassigned are skipped.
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
    /// The delay uses scaled Time.deltaTime. At 60 fps the sound plays on about the 61st frame
    /// after Open.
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
