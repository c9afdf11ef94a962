/*
 * Shows the tutorial as a singleton popup overlay. Checking reads saved progress under the
 * "tutorial" key and, when the given stage still needs it, creates the popup prefab under the
 * parent and opens it at that stage's first chapter. SetChapter then shows one chapter at a time
 * and applies per-chapter side effects, such as touch effects, a one-time item grant and saving
 * progress.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class UITutorialPopupDlg : MonoSingletonBase<UITutorialPopupDlg>
{
	public enum eSTATE {
		MENU,
		PLAY,
		ROOM,
	}

	public static void Checking(Transform _parent, eSTATE _state)
	{
		// Chapter 10 writes progress 2. The menu and play popups are skipped once progress reaches
		// 2, while the room popup is skipped only at 3 or more.
		int index = PlayerPrefs.GetInt("tutorial", 0);
		switch(_state){
		case eSTATE.MENU:
			if(2 <= index) {
				return ;
			}
			break;
		case eSTATE.PLAY:
			if(2 <= index) {
				return ;
			}
			break;
		case eSTATE.ROOM:
			if(3 <= index) {
				return ;
			}
			break;
		}

		GameObject go = ResUtil.CreateGameObject("UI/UITutorialPopup", _parent);
		if(null == go) {
			return ;
		}

		UITutorialPopupDlg dlg = go.GetComponent<UITutorialPopupDlg>();
		if(null == dlg) {
			return ;
		}

		dlg.Open(_state);

		RectTransform rt = go.GetComponent<RectTransform>();
		if(null != rt) {
			rt.sizeDelta = Vector2.zero;
			rt.localPosition = new Vector3(0, 0, -1800);
		}
	}

	bool	m_isTrap = false;
	float	m_TrapTime = 0.0f;
	/// <summary>
	/// Starts a timer. Update calls OpenIceAction(1) once after more than 3 seconds have passed,
	/// then stops the timer.
	/// </summary>
	public void SetTrap()
	{
		m_TrapTime = 0.0f;
		m_isTrap = true;
	}

	public eSTATE						state = eSTATE.MENU;
	public UITutorialChapter[] 			chapterList = null;

	public void Open(eSTATE _state)
	{
		state = _state;
		if(eSTATE.MENU == state) {
			SetChapter(0);
		}
		else if(eSTATE.PLAY == state) {
			SetChapter(2);
		}
		else if(eSTATE.ROOM == state) {

			SetChapter(12);
		}


	}

	public void SetChapter(int _index)
	{
		// Only the chapter whose array position equals _index stays active, so an out-of-range
		// index hides all chapters.
		for(int i=0; i<chapterList.Length; ++i) {
			chapterList[i].gameObject.SetActive(_index == i);
		}

		switch(_index)
		{
		case 3:
			CreateFinger();
			break;
		case 5:
			CreateFinger();
			break;
		case 9:
			CreateFinger();
			break;
		case 6:
			// Gives one of each skill the player has none of. The saved tutorial_reward_item flag
			// limits this to a single grant.
			if(XcSingleton<GameInfoMgr>.Instance.gameData.tutorial_reward_item == false) {

				if(XcSingleton<GameInfoMgr>.Instance.gameData.getSkill_find <= 0){
					XcSingleton<GameInfoMgr>.Instance.gameData.AddSkill_find(1);
				}
				if(XcSingleton<GameInfoMgr>.Instance.gameData.getSkill_time <= 0){
					XcSingleton<GameInfoMgr>.Instance.gameData.AddSkill_time(1);
				}
				if(XcSingleton<GameInfoMgr>.Instance.gameData.getSkill_trap <= 0){
					XcSingleton<GameInfoMgr>.Instance.gameData.AddSkill_trap(1);
				}
				
				XcSingleton<GameInfoMgr>.Instance.gameData.tutorial_reward_item = true;
				XcSingleton<GameInfoMgr>.Instance.gameData.Save();
			}
			break;
		case 10:
			PlayerPrefs.SetInt("tutorial", 2);
			PlayerPrefs.Save();
			break;
		default:
			break;
		}
	}

	public void CreateFinger()
	{
		if(null != MonoSingletonBase<GameLogicMgr>.instance) {
			// Adds a touch effect under the Bip001 transform of each active wave slot. Nothing
			// happens when no game logic manager instance exists.
			for(int i=0; i<MonoSingletonBase<GameLogicMgr>.instance.waveRightList.Count; ++i) {
				StageSlot slot = MonoSingletonBase<GameLogicMgr>.instance.waveRightList[i];
				if(null != slot && slot.gameObject.activeSelf) {
					Transform tf = ResUtil.FindName(slot.transform, "Bip001");
					if(null != tf) {
						ResUtil.CreateGameObject("Fx/tuto/tuto_toucfx_01", tf);
					}
				}
			}
		}
	}

	public override void Awake()
	{
		base.Awake();
		
		for(int i=0; i<chapterList.Length; ++i) {
			// chapterIndex matches the array position, which is the same numbering that SetChapter
			// and Open use.
			chapterList[i].chapterIndex = i;
		}
	}

	void Update()
	{
		if(m_isTrap) {
			m_TrapTime += Time.deltaTime;
			if(m_TrapTime > 3.0f) {
				UIPlayDlg.instance.OpenIceAction(1);
				m_isTrap = false;
			}
		}
	}
}
