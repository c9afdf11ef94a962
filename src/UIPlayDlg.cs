/*
 * Drives the in-game play screen. Awake registers the component as the static instance, wires the
 * pause and zoom buttons, hides the touch markers, trap overlays and every submenu dialog, and
 * opens the skill slot. Start then opens the curtain and applies the current map record's timer
 * and tutorial settings. Each frame, Update refreshes the stage-wave label and routes the Escape
 * key to the open dialog. The ice, light and poison trap effects share a single looping trap
 * sound, and the time-over warning owns a separate looping danger sound, both played through
 * SoundMgr.
 */
using UnityEngine;
using UnityEngine.UI;
using GameDefine;

public class UIPlayDlg : UIBaseDlg
{
    #region Member Variable
#region Inspector
    // main ui ----------
    public static UIPlayDlg instance;

    public Camera uiCamera;
    public GameObject touchImg;
    public GameObject notouchImg;
    public Button btnPause;
    public UIPlayTimer playTimer;
    public UISkillSlotDlg skillSlotDlg;
    public UIPlayMisstionList misstionList;
    public UILightAction[] lightAction;
    public UIPoisonAction[] poisonAction;
    public UIIceAction[] iceAction;
    public Animation[] curtain;

    public Text textShowCurStage;

    // submenu dlg ----------
    //// pause
    public UIPauseDlg pauseDlg;
    //// result
    public UIResultDlg resultDlg;
    //// ready ----------
    public UIReadyDlg readyDlg;
    //// time gahuage
    public UITimeGauage timegauage;

    public GameObject[] activeList;

    //// time over warning
    public Animation timeOverWarning;

    public UIEventResultDlg eventResultDlg;
    public UIInappDlg inappDlg;
    public UIStageClearResultDlg stageClearResultDlg;
    //// ready count
    public UIReadyCount readyCount_ice;
    public UIReadyCount readyCount_poison;
    public UIReadyCount readyCount_light;
    public UIReadyCount readyCount_heart;

    public Button btnZoom;
    public GameObject zoom_play;
    public GameObject zoom_out;

    public void SetZoomPlay(bool _zoom)
    {
        zoom_play.SetActive(_zoom);
        zoom_out.SetActive(!_zoom);
    }

    /// <summary>
    /// zoom_play being active means the view is at play zoom, so a click moves the camera to the
    /// zoom-out target and flips the icons. Clicking again returns it.
    /// </summary>
    public void OnClick_Zoom()
    {
        if (zoom_play.activeSelf)
        {
            SetZoomPlay(false);
            GameLogicMgr.instance.SetCameraTargetZoom(GameLogicMgr.instance.zoom_out);
        }
        else
        {
            SetZoomPlay(true);
            GameLogicMgr.instance.SetCameraTargetZoom(GameLogicMgr.instance.zoom_play);
        }
    }
#endregion

    /// <summary>
    /// A single looping trap sound shared by all three trap kinds. Each Open/Close stops it so that
    /// no looping sound is left without a reference.
    /// </summary>
    protected Sound m_trapSound = null;
	protected Sound m_dangerSound = null;

    // logic stage data ----------
    private int m_curStageIndex;
    #endregion
    //End Member Variable

    #region Function

    public void StopTrap()
    {
		if (null == m_trapSound)
		return;

        m_trapSound.Stop();
    }    
	public void CloseTimeOverWaring()
	{
		if( null == timeOverWarning)
		return;
	
		timeOverWarning.gameObject.SetActive(false);
        StopDangerSound();
	}
    public void StopDangerSound()
    {
        if (null != m_dangerSound)
            m_dangerSound.Stop();
    }
    /// <summary>
    /// Stops any running danger loop before starting a new one, so repeated warnings do not stack
    /// looping sounds.
    /// </summary>
    public void OpenTimeOver()
	{
        timeOverWarning.gameObject.SetActive(true);
        timeOverWarning.Play("danger_fx01");

        if( null != m_dangerSound)
        m_dangerSound.Stop();
        m_dangerSound = SoundMgr.Instance.PlayEffectSound("Sound/play_danger", true);
	}
	public void OpenTimeOverEnd()
	{
		timeOverWarning.gameObject.SetActive(true);
		timeOverWarning.Play("danger_end");
        StopDangerSound();
	}
	public void OpenCurtain()
	{
		for(int i = 0; i < curtain.Length; ++i)
		{
			curtain[i].Play("out");
		}
	}
	
	/// <summary>
	/// Returns true when no curtain Animation is playing; with an empty curtain array it is true at
	/// once.
	/// </summary>
	public bool IsCurtainAniStop()
	{
		for(int i = 0; i < curtain.Length; ++i)
		{
			if( curtain[i].isPlaying )
			return false;
		}
		return true;
	}

	public void IdleCurtain()
	{
		for(int i = 0; i < curtain.Length; ++i)
		{
			curtain[i].Play("idle");
		}
	}
	
	public void CloseCurtain()
	{
		for(int i = 0; i < curtain.Length; ++i)
		{
			curtain[i].Play("in");
		}
	}

	#region show select time
	public void ShowSelectTime(bool _show)
	{
		if( null == touchImg )
		return ;

		touchImg.SetActive( _show );
	}
	
	public void SetSelectTime(Vector3 _pos)
	{
		if( null == touchImg )
        return;
		
		// Turning the marker off and then on again re-runs anything tied to its activation, even
		// when it was already visible.
		ShowSelectTime(false);
		ShowSelectTime(true);
		
		// Flattens the position onto the z = 0 plane before placing the marker.
		_pos.z = 0.0f;
		touchImg.transform.position = _pos;
	}
	#endregion

	#region show no select time
	public void ShowNoSelectTime(bool _show)
	{
		if( null == notouchImg )
		return;
		
		notouchImg.SetActive( _show );
	}
	public void SetNoSelectTime(Vector3 _pos)
	{
		if( null == notouchImg )
        return;

        // animation run
        ShowNoSelectTime(false);
        ShowNoSelectTime(true);
		
		_pos.z = 0.0f;
		notouchImg.transform.position = _pos;
	}
	#endregion
	
	#endregion
	//End Function

	#region event function
	private void OnClick_pause()
	{
		instance.pauseDlg.Open();
	}
    #endregion
	//End event function

	public bool IsIceAction()
	{
		for (int i = 0; i < iceAction.Length; i++) {
			if(iceAction[i].isOpen)
			{
				return true;
			}
		}

		return false;
	}
	public bool IsLightAction()
	{
		for (int i = 0; i < lightAction.Length; i++) {
			if(lightAction[i].isOpen)
			{
				return true;
			}
		}
		
		return false;
	}
	public bool IsPoisonAction()
	{
		for (int i = 0; i < poisonAction.Length; i++) {
			if(poisonAction[i].isOpen)
			{
				return true;
			}
		}
		
		return false;
	}

	public void CloseIceAction()
	{
		for (int i = 0; i < iceAction.Length; i++) {
			iceAction[i].Close();
		}

        if (null != m_trapSound)
            m_trapSound.Stop();
	}
	public void CloseLightAction()
	{
		for (int i = 0; i < lightAction.Length; i++) {
			lightAction[i].Close();
		}

        if (null != m_trapSound)
            m_trapSound.Stop();
	}
	public void ClosePoisonAction()
	{
		for (int i = 0; i < poisonAction.Length; i++) {
			poisonAction[i].Close();
		}

        if (null != m_trapSound)
            m_trapSound.Stop();
	}
	/// <summary>
	/// Only the upper bound of the index is checked. All ice overlays are closed first, so at most
	/// one is open after this call.
	/// </summary>
	public void OpenIceAction(int _index)
	{
		if( _index >= iceAction.Length)
		return;
		
		CloseIceAction();
		iceAction [_index].Open ();

        if (null != m_trapSound)
            m_trapSound.Stop();
        m_trapSound = SoundMgr.Instance.PlayEffectSound("sound/play_trap", true);
	}
	public void OpenLightAction(int _index)
	{
		if( _index >= lightAction.Length)
		return;

		CloseLightAction();
		// Light traps are shown through SetImgSmog(true) rather than Open.
		lightAction [_index].SetImgSmog (true);

        if (null != m_trapSound)
            m_trapSound.Stop();
        m_trapSound = SoundMgr.Instance.PlayEffectSound("sound/play_trap", true);
	}
	public void OpenPoisonAction(int _index)
	{
		if( _index >= poisonAction.Length)
		return;
		
		ClosePoisonAction();
		poisonAction [_index].Open ();
        if (null != m_trapSound)
            m_trapSound.Stop();
        m_trapSound = SoundMgr.Instance.PlayEffectSound("sound/play_trap", true);
	}
	
	
	#region Unity Function
	/// <summary>
	/// Runs before Start. The static instance and the closed state of every dialog are therefore
	/// set before other scripts' Start methods query them.
	/// </summary>
	void Awake()
	{
		instance = this;

		// logictable 파일 로드
		GameBaseMgr.Instance.CheckLoad();

		if (null != btnPause)
		{
			btnPause.onClick.AddListener(OnClick_pause);
            // Accessing SoundMgr.Instance here creates the sound manager if it does not exist yet.
            // Each button gets both its action and the click sound.
            btnPause.onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
        }

        if (null != btnZoom)
        {
            btnZoom.onClick.AddListener(OnClick_Zoom);
            btnZoom.onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
        }
        ShowSelectTime (false);
		ShowNoSelectTime (false);

		// 스킬슬롯 오픈
		skillSlotDlg.Open ();

		// trap
		for (int i = 0; i < lightAction.Length; i++) 
		{
			lightAction[i].Close ();
		}

		for (int i = 0; i < poisonAction.Length; i++) 
		{
			poisonAction[i].Close ();
		}

		for (int i = 0; i < iceAction.Length; i++) 
		{
			iceAction[i].Close ();
		}

		// Every object in activeList is switched on, in contrast to the trap overlays and dialogs
		// that are closed around it.
		for (int i = 0; i < activeList.Length; i++) 
		{
			activeList[i].SetActive (true);
		}

		if( null != timeOverWarning )
		timeOverWarning.gameObject.SetActive(false);
		
		#region close submenu dlg
		// submenu : pause ----------
		pauseDlg.Close();

		// submenu : result ---------------
		resultDlg.Close();
		
		readyDlg.Close();
		
		// event result
		eventResultDlg.Close();

		//stage result
		stageClearResultDlg.Close ();
		
		// inapp
		inappDlg.Close();

		// ready count
		readyCount_heart.Close ();
		readyCount_ice.Close ();
		readyCount_light.Close ();
		readyCount_poison.Close ();

        // zoom
        SetZoomPlay(true);

		#endregion
        
	}

	void Start()
	{
		OpenCurtain();

		timegauage.ResetData();

        if (GameBaseMgr.Instance.getMapRecord != null)
        {
            // The timer is shown only when the map record uses time. Tutorial maps also open the
            // tutorial popup and hide the pause button.
            playTimer.gameObject.SetActive(GameBaseMgr.Instance.getMapRecord.useTime);

            if (GameBaseMgr.Instance.getMapRecord.type_kind == eMAP_KIND.tutorial)
                UITutorialPopupDlg.Checking(transform, UITutorialPopupDlg.eSTATE.PLAY);
        }

        if (null != btnPause && GameBaseMgr.Instance.getMapRecord != null )
        {
            if( GameBaseMgr.Instance.getMapRecord.type_kind == eMAP_KIND.tutorial )
                btnPause.gameObject.SetActive(false);
        }
    }

	void Update()
	{
		// Rewrites the label only when the wave index changes; for example, wave 3 of 10 shows
		// "3/10". Because the field starts at 0, a starting index of 0 leaves the label as it is
		// until the index changes.
		if (m_curStageIndex != GameBaseMgr.Instance.stageWaveIndex)
		{
            m_curStageIndex = GameBaseMgr.Instance.stageWaveIndex;
			textShowCurStage.text = string.Format("{0}/{1}", m_curStageIndex, GameBaseMgr.Instance.totalStageWaveIndex);
		}
        ExitUpdate();
	}
    #endregion

    void OnApplicationPause(bool pauseStatus)
    {
        if (null != MonoSingletonBase<UITutorialPopupDlg>.instance)
            return;

        if (eventResultDlg.isOpen)
            return;

        if (resultDlg.isOpen)
            return;
    }

    #region Function
    #region Input Function
    /// <summary>
    /// Escape is ignored while the ready dialog is open. Otherwise it goes to the result dialog
    /// first, then the event result dialog, and otherwise opens or closes the pause dialog.
    /// </summary>
    public void ExitUpdate()
    {
        if (!Input.GetKeyDown(KeyCode.Escape))
            return;

        if (readyDlg.isOpen)
            return;

        if (resultDlg.isOpen)
        {
            resultDlg.OnClick_menu();
            return;
        }

        if (eventResultDlg.isOpen)
        {
            eventResultDlg.OnClick_menu();
            return;
        }

        if (!pauseDlg.isOpen)
        {
            pauseDlg.Open();
            return;
        }

        if (pauseDlg.isOpen)
        {
            pauseDlg.OnClick_Close();
            return;
        }
    }
    #endregion
    #endregion
}
