/*
 * Options dialog. Awake copies the current sound, music, graphic and battery settings into the
 * toggles and connects each present button to a click sound and its handler. Toggle handlers write
 * volume to SoundMgr or flags to PlayerPrefs, and link buttons open URLs, some also recording a
 * mission. Post, cloud load, cloud save and bug report share one gate: ignore input while a
 * request is in flight, start a login until HttpMgr is initialised, and only then go on, for load
 * and save behind a confirm box. Close and tutorial restart set m_state and play the out clip, and
 * Update acts once the clip has finished.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UIOptionDlg : UIBaseDlg
{
    public Toggle toggleBgm;
    public Toggle toggleSound;
    public Button btnTutorial;
    public Button btnInappReset;
    public Button btnReview;
    public Button btnFacebook;
    public Button btnMiteTia;
    public Button btnSoundPermission;
    public Button btnClose;
    public Button btnRank;
    public Button btnAchievement;
    public Button btnLanguage;
    public Button btnLoadData;
    public Button btnSaveData;
    public Button btnTwitter;
    public Toggle toggleGraphic;
    public Toggle toggleBattery;//배터리 사용 줄이기
    public Button btnPost;
    public Button btnBugSend;
    public Button btnMoveTouch;
	public Button btnBarUp;
    public Button btnCoupon;
    public GameObject alarmPost;
    public Animation ani;
    /// <summary>
    /// OPEN is idle; CLOSE and TUTORIAL are pending actions that Update carries out once the out
    /// animation stops.
    /// </summary>
    public enum eSTATE
    {
        OPEN,
        CLOSE,
        TUTORIAL,
    }
    eSTATE m_state;

	/// <summary>
	/// The TUTORIAL branch in Update leaves m_state unchanged, so this reset stops a reopened
	/// dialog from acting on it again.
	/// </summary>
	public override void Open()
	{
		base.Open();
		m_state = eSTATE.OPEN;
	}

    /// <summary>
    /// Closing is deferred: Update calls Close only after the out animation ends.
    /// </summary>
    public void OnClick_Close()
    {
        m_state = eSTATE.CLOSE;
        ani.Play("out");
    }

    void OnClick_Tutorial()
    {
        // OnEvent_Tutorial runs only if the player confirms this box.
        UIMainDlg.Instance.msgbox = UIMsgBoxMgr.instance.OpenMsgBox(
            XcSingleton<TableMgr>.Instance.stringTable.GetText(41)
             , UIMsgBox.eBTN_TYPE.OK_CANCEL_BTN
             , UIMsgBoxMgr.eMSG_BOX_TYPE.normal
             , OnEvent_Tutorial
            );
    }
    void OnEvent_Tutorial()
    {
        // Clears the tutorial pref first; Update then opens the tutorial scene when the out
        // animation is done.
        PlayerPrefs.SetInt("tutorial", 0);
        m_state = eSTATE.TUTORIAL;
        ani.Play("out");
    }

    void OnClick_InappReset()
    {
        InappMgr.Instance.RestorePurchase();
    }

    void OnClick_Review()
    {
        Application.OpenURL(Define.review_url);
        XcSingleton<GameInfoMgr>.Instance.misstionData.SetMisstion(eMISSTION_TYPE.review);
    }
    void OnClick_Facebook()
    {
        Application.OpenURL(Define.facebook_url);
        XcSingleton<GameInfoMgr>.Instance.misstionData.SetMisstion(eMISSTION_TYPE.facebook);
    }

    void OnClick_MiteTia()
    {
        Application.OpenURL(Define.mitetia_url);
    }

    void OnClick_SoundPermission()
    {
        Application.OpenURL(Define.soundpermission_url);
    }

    void OnClick_twitter()
    {
        Application.OpenURL(Define.twitter_url);
        XcSingleton<GameInfoMgr>.Instance.misstionData.SetMisstion(eMISSTION_TYPE.twitter);
    }
    void OnClick_Sound(bool _isOn)
    {
        // On maps to full volume 1, off to 0.
        SoundMgr.Instance.SetVolume_effect(_isOn ? 1f : 0f, true);
    }
    void OnClick_Bgm(bool _isOn)
    {
        SoundMgr.Instance.SetVolume_bgm(_isOn ? 1f : 0f, true);
    }
    void OnClick_Graphic(bool _isOn)
    {

		// Stored inverted: on saves 0 and off saves 1, matching Awake, which shows the toggle on
		// when the pref is 0, its default.
		PlayerPrefs.SetInt("graphic", _isOn ? 0 : 1);
        PlayerPrefs.Save();
    }

	void OnClick_BarUp ()
	{
		UIMainDlg.Instance.barUpDlg.Open ();
	}

	void OnClick_Battery(bool _isOn)
    {
        // Also inverted: on saves 0, which caps the frame rate at 35, and off saves 1 for 60; the
        // value is read straight back, so _battery always equals the new setting.
        PlayerPrefs.SetInt("battery", _isOn ? 0 : 1);
        int _battery = PlayerPrefs.GetInt("battery", 1);
        if (_battery == 0)
        {
            // vSync is turned off in both branches because Unity ignores targetFrameRate while
            // vSync is on.
            QualitySettings.vSyncCount = 0;
            Application.targetFrameRate = 35;
        }
        else
        {
            QualitySettings.vSyncCount = 0;
            Application.targetFrameRate = 60;
        }

        PlayerPrefs.Save();
    }

    void OnClick_Achievement()
    {
        CloudMgr.Instance.ShowAchievement();
    }

    static public void CheckLogin()
    {
        // Copies the Google Play player id into HttpMgr.uuid and the player name into the login
        // nickname, then sends the login request.
        HttpMgr.Instance.uuid = SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.player.playerId;
        HttpMgr.Instance.login.nickName = SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.player.name;
        HttpMgr.Instance.SendHttp(HttpMgr.Instance.login);
    }

    void OnClick_Post()
    {
        if (HttpMgr.Instance.isConnecting)//연결 중에 UI 입력 막기.
        {
            return;
        }

        // If HttpMgr is not initialised, this either starts a cloud login or sends the server
        // login, and returns in both cases, so the player must press again once login is done;
        // load, save and bug report repeat this gate.
        if (!HttpMgr.Instance.isInit)
        {
            if (!CloudMgr.Instance.IsLogin())
            {
                CloudMgr.Instance.Login();
                return;
            }
            else
            {
                CheckLogin();
                return;
            }
        }
        UIMsgBoxMgr.instance.OpenLoading();
        HttpMgr.Instance.SendHttp(HttpMgr.Instance.postInfo);
    }
    void OnClick_Rank()
    {
        CloudMgr.Instance.ShowRank(0);
    }
    void OnClick_Language()
    {
        UIMainDlg.Instance.languageDlg.Open();
    }

    void OnClick_LoadData()
    {        
        if (HttpMgr.Instance.isConnecting)//연결 중에 UI 입력 막기.
        {
            return;
        }
        if (!HttpMgr.Instance.isInit)
        {
            if (!CloudMgr.Instance.IsLogin())
            {
                CloudMgr.Instance.Login();
                return;
            }
            else
            {
                CheckLogin();
                return;
            }


        }

        // saveTime must parse as a DateTime or Parse throws; parts are printed without zero
        // padding, so month 3 shows as 3 rather than 03.
        DateTime date = DateTime.Parse(HttpMgr.Instance.saveTime);

        System.Text.StringBuilder builder = new System.Text.StringBuilder();
        builder.Append(XcSingleton<TableMgr>.Instance.stringTable.GetText(46));
        builder.AppendFormat("\n({0}.{1}.{2} {3}:{4})", date.Year, date.Month, date.Day, date.Hour, date.Minute);

        UIMsgBoxMgr.instance.OpenMsgBox(
                builder.ToString()
                , UIMsgBox.eBTN_TYPE.OK_CANCEL_BTN
                ,UIMsgBoxMgr.eMSG_BOX_TYPE.normal
                ,OnEvent_LoadData
            );
    }
    void OnEvent_LoadData()
    {
        // Runs only on confirm; the loading box is shown before the loadGameData request goes out.
        MonoSingletonBase<UIMsgBoxMgr>.instance.OpenLoading();
        HttpMgr.Instance.SendHttp(HttpMgr.Instance.loadGameData);
    }

    void OnClick_SaveData()
    {
        if (HttpMgr.Instance.isConnecting)//연결 중에 UI 입력 막기.
        {
            return;
        }

        if (!HttpMgr.Instance.isInit)
        {
            if (!CloudMgr.Instance.IsLogin())
            {
                CloudMgr.Instance.Login();
                return;
            }
            else
            {
                CheckLogin();
                return;
            }
        }

        MonoSingletonBase<UIMsgBoxMgr>.instance.OpenMsgBox(
            XcSingleton<TableMgr>.Instance.stringTable.GetText(45)
            , UIMsgBox.eBTN_TYPE.OK_CANCEL_BTN
            , UIMsgBoxMgr.eMSG_BOX_TYPE.normal
            , OnEvent_SaveData
            );
    }
    void OnEvent_SaveData()
    {
        // Runs only on confirm; like loading, it shows the loading box before sending
        // saveGameData.
        MonoSingletonBase<UIMsgBoxMgr>.instance.OpenLoading();
        HttpMgr.Instance.SendHttp(HttpMgr.Instance.saveGameData);
    }

   


    void OnClick_MoveTouch()
    {
        UIMainDlg.Instance.touchMoveDlg.Open();
    }

    void OnClick_Coupon()
    {
        UIMainDlg.Instance.couponDlg.Open();
    }
    /// <summary>
    /// Each control is optional and null ones are skipped; Close plays PlaySoundKey, the other
    /// buttons PlayBtnSound, and most add the sound before the handler so it plays first.
    /// </summary>
    void Awake()
    {
        if (null != btnMoveTouch)
        {
            btnMoveTouch.onClick.AddListener(OnClick_MoveTouch);
            btnMoveTouch.onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
        }
        if (null != toggleSound)
        {
            // isOn is set before the listener is added, so this initial value does not fire
            // OnClick_Sound; the other toggles follow the same order.
            toggleSound.isOn = (SoundMgr.Instance.getVolume_effect > 0f ? true : false);
            toggleSound.onValueChanged.AddListener(OnClick_Sound);
        }
        if (null != toggleGraphic)
        {
            toggleGraphic.isOn = PlayerPrefs.GetInt("graphic", 0) == 0;
            toggleGraphic.onValueChanged.AddListener(OnClick_Graphic);
        }
		if (null != btnBarUp)
		{
			btnBarUp.onClick.AddListener (SoundMgr.Instance.PlayBtnSound);
			btnBarUp.onClick.AddListener (OnClick_BarUp);
		}
        if (null != toggleBattery)
        {
            // Battery defaults to 1, shown as off, while graphic defaults to 0, shown as on.
            toggleBattery.isOn = PlayerPrefs.GetInt("battery", 1) == 0;
            toggleBattery.onValueChanged.AddListener(OnClick_Battery);
        }
        if (null != toggleBgm)
        {
            toggleBgm.isOn = (SoundMgr.Instance.getVolume_bgm > 0f ? true : false);
            toggleBgm.onValueChanged.AddListener(OnClick_Bgm);
        }
        if (null != btnClose)
        {
            btnClose.onClick.AddListener(SoundMgr.Instance.PlaySoundKey);
            btnClose.onClick.AddListener(OnClick_Close);
        }
        if (null != btnTutorial)
        {
        btnTutorial.onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
        btnTutorial.onClick.AddListener(OnClick_Tutorial);
        }
        if (null != btnInappReset)
        {
            btnInappReset.onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
            btnInappReset.onClick.AddListener(OnClick_InappReset);
        }
        if (null != btnReview)
        {
        btnReview.onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
        btnReview.onClick.AddListener(OnClick_Review);
        }
        if (null != btnFacebook)
        {
        btnFacebook.onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
        btnFacebook.onClick.AddListener(OnClick_Facebook);
        }
        if (null != btnTwitter)
        {
        btnTwitter.onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
        btnTwitter.onClick.AddListener(OnClick_twitter);
        }
        if (null != btnMiteTia)
        {
        btnMiteTia.onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
        btnMiteTia.onClick.AddListener(OnClick_MiteTia);
        }

        if (null != btnSoundPermission)
        {
        btnSoundPermission.onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
        btnSoundPermission.onClick.AddListener(OnClick_SoundPermission);
        }

        if (null != btnAchievement)
        {
        btnAchievement.onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
        btnAchievement.onClick.AddListener(OnClick_Achievement);
        }

        if (null != btnRank)
        {
        btnRank.onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
        btnRank.onClick.AddListener(OnClick_Rank);
        }
        if (null != btnLanguage)
        {
        btnLanguage.onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
        btnLanguage.onClick.AddListener(OnClick_Language);
        }
        if (null != btnLoadData)
        {
        btnLoadData.onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
        btnLoadData.onClick.AddListener(OnClick_LoadData);
        }
        if (null != btnSaveData)
        {
        btnSaveData.onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
        btnSaveData.onClick.AddListener(OnClick_SaveData);
        }
        if (null != btnPost)
        {
            btnPost.onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
            btnPost.onClick.AddListener(OnClick_Post);
        }
        if (null != btnBugSend)
        {
            btnBugSend.onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
            btnBugSend.onClick.AddListener(OnClick_BugOpen);
        }
        if (null != btnCoupon)
        {
            btnCoupon.onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
            btnCoupon.onClick.AddListener(OnClick_Coupon);
        }

    }

    void OnClick_BugOpen()
    {
        // Same login gate as the post button; the bug dialog opens only once HttpMgr is
        // initialised.
        if (HttpMgr.Instance.isConnecting)//연결 중에 UI 입력 막기.
        {
            return;
        }
        if (!HttpMgr.Instance.isInit)
        {
            if (!CloudMgr.Instance.IsLogin())
            {
                CloudMgr.Instance.Login();
                return;
            }
            else
            {
                CheckLogin();
                return;
            }
        }
        UIMainDlg.Instance.bugDlg.Open();
    }

    void Start()
    {
    }

    void Update()
    {
        // Polls ani.isPlaying each frame; the pending action runs on the first frame the out clip
        // is no longer playing.
        if (m_state == eSTATE.CLOSE)
        {
            if (!ani.isPlaying)
            {
                m_state = eSTATE.OPEN;
                UIMainDlg.Instance.CloseCurtain();
                Close();
            }
        }
        else if (m_state == eSTATE.TUTORIAL)
        {
            if (!ani.isPlaying)
            {
                UIMainDlg.Instance.CloseCurtain();
                GameBaseMgr.Instance.OpenTutorialScene();
                Close();
            }
        }

        // The alarm is switched only when IsHavePost differs from its current state, so SetActive
        // is not called every frame.
        if(null != alarmPost)
        {
            bool _isActive = HttpMgr.Instance.IsHavePost();
            if(alarmPost.activeSelf != _isActive)
            {
                alarmPost.SetActive(_isActive);
            }
        }
    }
}
