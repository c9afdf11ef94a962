/*
 * Stage room UI. Starting a stage or going back plays the curtain animations and records the
 * pending transition in m_state. OnClick_Start and OnClick_back accept input only in NONE. Update
 * waits for every curtain to stop, then opens the main scene for MAIN or idles the curtains for
 * START, and returns to NONE. Start closes the curtains and subdialogs and opens a banner when
 * InappMgr.IsAdsHave is false; Escape closes a stored message box, and the screenshot button
 * shares a capture of the screen.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using System.Collections;

public class UIStageRoomDlg : MonoSingletonBase<UIStageRoomDlg>
{
    public Camera uiCamera;
    public Animation[] curtain;
	public Button btnBack;
	public Button btnScreenShot;
    public GameObject[] startActiveList;

	public UIMsgBox msgbox;
	public UIStageStartPopup startPopup;
    public UIInappDlg inappDlg;
    public UIChangeDlg changeDlg;

    public enum eSTATE
    {
        NONE,
        MAIN,
        START,
    }

    private eSTATE m_state;

	#region Onclick
	public void OnClick_Start(int _stage)
	{
		// m_state works as a lock: more start or back presses are ignored until Update sees the
		// curtains stop and resets it.
		if (m_state != eSTATE.NONE)
		{
			return;
		}

        m_state = eSTATE.START;
        for (int i = 0; i < curtain.Length; i++)
        {
            curtain[i].Play("in");
        }

        startPopup.Open(_stage);
	}
    #endregion
    public void SetState(eSTATE _state)
    {
        // Sets the state directly, without the NONE check that the click handlers use.
        m_state = _state;
    }
    /// <summary>
    /// True only when no curtain is playing; an empty array also gives true.
    /// </summary>
    public bool IsCurtainAniStop()
    {
        for (int j = 0; j < curtain.Length; j++)
        {
            if (curtain[j].isPlaying)
            {
                return false;
            }
        }
        return true;
    }
    public void OpenCurtain()
    {
        for (int j = 0; j < curtain.Length; j++)
        {
            curtain[j].Play("in");
        }
    }
    public void CloseCurtain()
    {
        for (int j = 0; j < curtain.Length; j++)
        {
            curtain[j].Play("out");
        }
    }
    public void IdleCurtain()
    {
        for (int j = 0; j < curtain.Length; j++)
        {
            curtain[j].Play("idle");
        }
    }

    public void OnClick_back()
    {
        if (m_state != eSTATE.NONE)
        {
            return;
        }
        m_state = eSTATE.MAIN;

        OpenCurtain();

        // The save check runs while the curtains are still animating; the scene change waits for
        // Update.
        XcSingleton<GameInfoMgr>.Instance.CheckSave();
    }

	IEnumerator PostScreenshot()
	{
		// Waiting for end of frame lets ReadPixels copy the finished frame; the texture is
		// screen-sized RGB24 without mipmaps and is destroyed right after the share call.
		yield return new WaitForEndOfFrame();

		int width = Screen.width;
		int height = Screen.height;
		Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);
		tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
		tex.Apply();

		// 갤러리 공유
		AndroidSocialGate.StartShareIntent("LiberVember",Define.review_url, tex);

		Destroy(tex);
	}

	void OnClick_Screen()
	{
        // Returns without capturing when the gallery permission is not yet granted.
        if (PermisstionsMgr.Instance.CheckPermission() == false)
        {//갤러리 접근 권한 받기.
            return;
        }

		StartCoroutine (PostScreenshot ());
    }
	#region Monobehaviour 
	override public void Awake()
	{
		base.Awake();

        GameBaseMgr.Instance.CheckLoad();

		if (null != btnBack)
		{
			btnBack.onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
			btnBack.onClick.AddListener(OnClick_back);
		}

		if (null != btnScreenShot)
		{
			btnScreenShot.onClick.AddListener (OnClick_Screen);
		}

        for(int i = 0; i < startActiveList.Length; i++)
        {
            startActiveList[i].SetActive(true);
        }
	}

	void Start()
	{
       
    
        CloseCurtain();

		inappDlg.Close();
		startPopup.Close();
        changeDlg.Close();
        if (!InappMgr.Instance.IsAdsHave())
        {
            AdMgr.Instance.OpenBanner();
        }

    }

	// Update is called once per frame
	void Update()
    {
		ExitUpdate();
		switch (m_state)
		{
		case eSTATE.MAIN:
			if(IsCurtainAniStop())
			{
                m_state = eSTATE.NONE;
                GameBaseMgr.Instance.OpenMainScene();
			}
			break;
		case eSTATE.START:
			if(IsCurtainAniStop())
			{
                IdleCurtain();
				m_state = eSTATE.NONE;
			}
			break;
		}
    }

	public void ExitUpdate()
	{
		// Escape only acts when a message box is stored in msgbox; otherwise nothing happens here.
		if (Input.GetKeyDown (KeyCode.Escape)) 
		{
			if (null != msgbox) {
				UIMsgBoxMgr.instance.CloseMsgBox (msgbox);
				return;
			}
		}
	}
	#endregion
}
