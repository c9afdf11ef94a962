/*
 * Shows an event marker when the current hour falls in an event window not yet checked today;
 * while it is visible, the room talk panel opens whenever UIRoomTalk.RoomUpdate reports true, and
 * button clicks go to UIMainDlg.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class UIEventDlg : MonoBehaviour{
	public Button btnClick = null;
	public UIRoomTalk roomTalk;
	public Text textMent;
	public GameObject imgChiled;

	public void Open()
	{
		this.transform.gameObject.SetActive(true);
	}
	
	public void Close()
	{
		this.transform.gameObject.SetActive(false);
	}

	void OnClick_Enter()
	{
		UIMainDlg.Instance.OnClick_Event();
	}

	void Awake()
	{
		if (null != btnClick)
			btnClick.onClick.AddListener( OnClick_Enter );
	}
	// Use this for initialization
	void Start () {
		roomTalk.Close();
		imgChiled.SetActive(false);

		if(HttpMgr.Instance.isInit && MonoSingletonBase<UITutorialPopupDlg>.instance == null)
		{
			DateTime now = HttpMgr.Instance.GetCurrentTime();
			DateTime eventTime = GameInfoMgr.Instance.gameData.GetEventCheckTime();
			
			Define.eventStageIndex = 0;
			// Hour ranges include the start hour and exclude the end hour, so 14:59 gives stage 1
			// and 15:00 gives 0.
			if(12 <= now.Hour && now.Hour < 15) Define.eventStageIndex = 1;
			else if(18 <= now.Hour && now.Hour < 21) Define.eventStageIndex = 2;
			else if(2 <= now.Hour && now.Hour < 4) Define.eventStageIndex = 3;
			
			// On the same calendar day as the last check, the marker stays hidden if that window
			// was already checked.
			if(now.Year == eventTime.Year && now.Month == eventTime.Month && now.Day == eventTime.Day)
			{
				if(GameInfoMgr.Instance.gameData.event_check_index == Define.eventStageIndex)
				{
					imgChiled.SetActive(false);
				}
				else if(Define.eventStageIndex > 0)
				{
					imgChiled.SetActive(true);
				}
			}
			else if(Define.eventStageIndex > 0)
			{
				imgChiled.SetActive(true);
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		// A hidden marker means the room talk panel is not opened this frame.
		if(imgChiled.activeSelf == false)
		{
			return;
		}

		if (!roomTalk.isOpen && UIRoomTalk.RoomUpdate())
		{
			roomTalk.Open();
		}
	}
}
