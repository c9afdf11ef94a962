/*
 * Drives the main menu screen. A click handler acts only while m_state is NONE: it records a
 * target state and plays every curtain animation. Update then waits until IsCurtainAniStop reports
 * all curtains stopped, opens the matching scene or returns the curtains to idle, and resets the
 * state to NONE. Each frame Update also follows the stage selector to swap the play and lock
 * button animations, refreshes the post and mission alarms, hides the banner once ads are owned,
 * and handles Escape through ExitUpdate.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class UIMainDlg : UIBaseDlg
{
	public static UIMainDlg Instance = null;

	public enum ePLAYBTN_STATE {
		NONE = 0,
		LOCK,
		PLAY,
	}
	public Button btnOption;
	public Button btnPlay;
	public Button btnLock;
	public Button btnAdDelete;
	public Button btnReview;
	public Button btnStageRoom;
	public UIOptionDlg optionDlg;
	public UILanguageDlg languageDlg;
	public UIMisstionDlg misstionDlg;
	public UIBarUpDlg barUpDlg;
	public Animation[] curtain;
	public GameObject[] activeList;
	public UIStageLevelTalk stageLevelTalk;
	public UIRoomTalk roomTalk;

	public Button btnMisstion;
	public GameObject alarmPost;
	public GameObject alarmMisstion;
	public UIPostDlg postDlg;
	public UIBugDlg bugDlg;
	public UIEventDlg eventDlg;
	public UIEventPopUpDlg eventPopUpDlg;
	public UITouchMoveDlg touchMoveDlg;
	public UICouponDlg couponDlg;

	public Animation playBtnAni;
	public Animation lockBtnAni;

	/// <summary>
	/// Starts at NONE so that the first evaluation in Update_playBtn always triggers an in/out
	/// animation pair.
	/// </summary>
	ePLAYBTN_STATE m_playbtnState = ePLAYBTN_STATE.NONE;
	/// <summary>
	/// Set when a play/lock transition starts. Update clears it once neither animation is playing,
	/// and switches both animations to idle at that point.
	/// </summary>
	bool m_isPlayBtnAction = false;

	public enum eSTATE {
		NONE = 0,
		PLAY,
		ROOM,
		OPTION,
		MISSTION,
		EVENT,
		STAGE_ROOM,
	}

	public enum eTOUCH_SELECT_STATE {
		NONE,
		PLAY,
		LOCK,
	}

	public UIMsgBox msgbox = null;
	/// <summary>
	/// Gate for every menu action: a click is ignored unless this is NONE, and Update resets it to
	/// NONE after the curtains finish.
	/// </summary>
	eSTATE m_state = eSTATE.NONE;

	/// <summary>
	/// Starts at -1 so that the first Update_playBtn call re-evaluates, unless the selector's index
	/// is -2.
	/// </summary>
	int m_stageSelectIndex = -1;

	void Init_PlayBtn( ) {
		lockBtnAni.Play( "out" );
		playBtnAni.Play( "out" );
	}

	void Update_playBtn( ) {
		// Stage groups are numbered from one, so selector index 0 maps to group 1. The same value
		// is later passed to GetSelectMapRecord when play starts.
		int select = MonoSingletonBase<SelectorMgr>.instance.IndexSelected + 1;
		// The lock check runs only when the selection changes, not every frame.
		if ( m_stageSelectIndex == select )
			return;

		m_stageSelectIndex = select;
		ePLAYBTN_STATE state = ePLAYBTN_STATE.NONE;
		if ( false == XcSingleton<GameInfoMgr>.Instance.IsOpenStageGroupIndex(m_stageSelectIndex) ) {
			state = ePLAYBTN_STATE.LOCK;
			// 잠김
			stageLevelTalk.Open(m_stageSelectIndex);
		}
		else {
			stageLevelTalk.Close();
			state = ePLAYBTN_STATE.PLAY;
		}

		if ( m_playbtnState != state ) {
			m_playbtnState = state;
			m_isPlayBtnAction = true;
			switch ( state )
			{
			case ePLAYBTN_STATE.PLAY:
				playBtnAni.Play( "in" );
				lockBtnAni.Play( "out" );
				break;
			case ePLAYBTN_STATE.LOCK:
				playBtnAni.Play( "out" );
				lockBtnAni.Play( "in" );
				break;
			}
		}
	}

	public void ShowPlayButton(bool _isShow){
		if(null == btnPlay){
			return;
		}
		if(btnPlay.gameObject.activeSelf == _isShow){
			return;
		}

		btnPlay.gameObject.SetActive(_isShow);
	}

	public void OpenRoom(){
		if(m_state != eSTATE.NONE){
			return;
		}
		m_state = eSTATE.ROOM;

		// Unlike the other actions this uses CrossFade rather than Play. Update opens the room
		// scene once the curtains stop.
		for(int i=0;i<curtain.Length;++i){
			curtain[i].CrossFade("in");
		}
	}

	/// <summary>
	/// Update calls this for the option, mission and event states after the curtains stop, leaving
	/// that dialog open over an idle curtain.
	/// </summary>
	public void IdleRoom(){
		for(int i=0;i<curtain.Length;++i){
			curtain[i].CrossFade("idle");
		}
	}

	void OnClick_misstion(){
		if(m_state != eSTATE.NONE){
			return;
		}

		m_state = eSTATE.MISSTION;
		for(int i=0;i<curtain.Length;++i){
			curtain[i].Play("in");
		}

		misstionDlg.Open();
	}

	void OnClick_DeleteAds() {
		InappMgr.Instance.BuyProductID(InappMgr.Instance.getAddDelete);
	}

	public void OnClick_Event(){
		if(m_state != eSTATE.NONE) {
			return;
		}

		m_state = eSTATE.EVENT;
		for(int i=0; i<curtain.Length; ++i) {
			curtain[i].Play("in");
		}

		eventPopUpDlg.Open();
	}

	void OnClick_play( ) {
		if(m_state != eSTATE.NONE){
			return;
		}

		for ( int i = 0 ; i < curtain.Length ; ++i ) {
			curtain[i].Play( "in" );
		}

		m_state = eSTATE.PLAY;
		// The sound plays immediately, while the game only starts from Update once the curtains
		// stop.
		SoundMgr.Instance.PlayEffectSound( "sound/play_on_01" );
	}

	/// <summary>
	/// The lock button has no state check and no curtain animation; it only plays a failure sound.
	/// </summary>
	void OnClick_Lock() {
		SoundMgr.Instance.PlayEffectSound( "sound/play_fail" );
	}

	void OnClick_Option(){
		if(m_state != eSTATE.NONE){
			return;
		}

		m_state = eSTATE.OPTION;
		for(int i=0;i<curtain.Length;++i){
			curtain[i].Play("in");
		}

		optionDlg.Open();
	}

	/// <summary>
	/// Returns true only when no curtain is playing. With an empty array it returns true at once,
	/// so a pending state advances on the next frame.
	/// </summary>
	public bool IsCurtainAniStop(){
		for(int i=0;i<curtain.Length;++i){
			if(curtain[i].isPlaying){
				return false;
			}
		}

		return true;
	}

	public void CloseCurtain()
	{
		for(int i=0; i<curtain.Length; ++i){
			curtain[i].Play("out");
		}
	}

	void ActionComplete_option(){
		GameBaseMgr.Instance.OpenOptionScene();
	}

	void OnClick_review(){
		Application.OpenURL(Define.review_url);
		btnReview.gameObject.SetActive(false);
		// Persisting this flag makes Awake hide the review button on later launches.
		ObscuredPrefs.SetBool("review", true);
		ObscuredPrefs.Save();
	}

	void OnClick_StageRoom(){
		if(m_state != eSTATE.NONE){
			return;
		}

		m_state = eSTATE.STAGE_ROOM;
		for(int i=0;i<curtain.Length;++i){
			curtain[i].Play("in");
		}
	}

	void Awake() {
		Instance = this;

		GameBaseMgr.Instance.CheckLoad();
		if(null != btnReview) {
			// UnityEvent listeners run in the order they are added, so the click sound plays
			// before the handler.
			btnReview.onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
			btnReview.onClick.AddListener(OnClick_review);

			if(ObscuredPrefs.GetBool("review", false)) {
				btnReview.gameObject.SetActive(false);
			}
		}
		if(null != btnOption) {
			btnOption.onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
			btnOption.onClick.AddListener(OnClick_Option);
		}
		if(null != btnStageRoom) {
			btnStageRoom.onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
			btnStageRoom.onClick.AddListener(OnClick_StageRoom);
		}
		// The play and lock buttons get no generic click sound, because their handlers play their
		// own effect sounds.
		if ( null != btnPlay ) {
			btnPlay.onClick.AddListener( OnClick_play );
		}
		if ( null != btnLock ) {
			btnLock.onClick.AddListener( OnClick_Lock );
		}
		if ( null != btnMisstion ) {
			btnMisstion.onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
			btnMisstion.onClick.AddListener( OnClick_misstion );
		}
		if ( null != btnAdDelete ) {
			btnAdDelete.onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
			btnAdDelete.onClick.AddListener( OnClick_DeleteAds );
		}

		for(int i=0;i<activeList.Length;++i){
			activeList[i].SetActive(true);
		}

		UITutorialPopupDlg.Checking(transform, UITutorialPopupDlg.eSTATE.MENU);
		XcSingleton<GameInfoMgr>.Instance.misstionData.InitCheckMisstion();
	}

	// Use this for initialization
	void Start( ) {
		barUpDlg.Close();
		CloseCurtain();
		optionDlg.Close();
		Init_PlayBtn( );
		languageDlg.Close();
		misstionDlg.Close();
		stageLevelTalk.Close();
		roomTalk.Close();
		postDlg.Close();
		bugDlg.Close();
		eventPopUpDlg.Close();
		touchMoveDlg.Close();
		couponDlg.Close();
		
		// When ads are not owned, the banner and the delete-ads button are shown. Both branches
		// set m_isShowAds, so Update closes the banner and hides the button once IsAdsHave turns
		// true, then clears the flag.
		if(!InappMgr.Instance.IsAdsHave())
		{
			m_isShowAds = true;
			AdMgr.Instance.OpenBanner();
			btnAdDelete.gameObject.SetActive(true);
		}
		else
		{
			AdMgr.Instance.CloseBanner();
			m_isShowAds = true;
			btnAdDelete.gameObject.SetActive(false);
		}
		
		HttpMgr.Instance.CheckPost();
		HttpMgr.Instance.ResultVersion();
		HttpMgr.Instance.CheckVersion();
	}

	bool m_isShowAds = false;
	// Update is called once per frame
	void Update( ) {
		ExitUpdate( );

		if(m_isShowAds && InappMgr.Instance.IsAdsHave())
		{
			m_isShowAds = false;
			AdMgr.Instance.CloseBanner();
			btnAdDelete.gameObject.SetActive(false);
		}

		switch(m_state){
		case eSTATE.PLAY:
			if(IsCurtainAniStop()){
				GameBaseMgr.Instance.StartGame(XcSingleton<TableMgr>.Instance.mapTable.GetSelectMapRecord( MonoSingletonBase<SelectorMgr>.instance.IndexSelected+1 ));
				m_state = eSTATE.NONE;
			}
			break;
		case eSTATE.ROOM:
			if(IsCurtainAniStop()){
				GameBaseMgr.Instance.OpenRoomScene();
				m_state = eSTATE.NONE;
			}
			break;
		case eSTATE.OPTION:
			if(IsCurtainAniStop()){
				IdleRoom();
				m_state = eSTATE.NONE;
			}
			break;
		case eSTATE.MISSTION:
			if(IsCurtainAniStop()){
				IdleRoom();
				m_state = eSTATE.NONE;
			}
			break;
		case eSTATE.EVENT:
			if(IsCurtainAniStop()){
				IdleRoom();
				m_state = eSTATE.NONE;
			}
			break;
		case eSTATE.STAGE_ROOM:
		if(IsCurtainAniStop()){
				GameBaseMgr.Instance.OpenStageRoomScene();
				m_state = eSTATE.NONE;
			}
			break;
		default:
			break;
		}

		Update_playBtn( );

		// Short-circuit order means RoomUpdate is called only when no tutorial popup exists and
		// the room talk is closed.
		if(null == MonoSingletonBase<UITutorialPopupDlg>.instance
			&& false == roomTalk.isOpen 
			&& true == UIRoomTalk.RoomUpdate()) {
			roomTalk.Open();

		}

		if(true == m_isPlayBtnAction) {
			if(false == playBtnAni.isPlaying 
				&& false == lockBtnAni.isPlaying) {
				playBtnAni.Play( "idle" );
				lockBtnAni.Play( "idle" );
				m_isPlayBtnAction = false;
			}
		}

		if(null != alarmPost){
			bool isPost = HttpMgr.Instance.IsHavePost();
			if(alarmPost.activeSelf != isPost){
				alarmPost.SetActive(isPost);
			}
		}

		if(null != alarmMisstion){
			bool isMisstion = XcSingleton<GameInfoMgr>.Instance.misstionData.IsCompleteMisstion();
			if(alarmMisstion.activeSelf != isMisstion){
				alarmMisstion.SetActive(isMisstion);
			}
		}
	}

	/// <summary>
	/// Handles Escape in priority order. An open message box is closed first, and nothing happens
	/// while a transition is running. Otherwise an open option, mission or event dialog is closed;
	/// if none is open, a quit prompt appears with text entry 28 and Application.Quit as the
	/// confirm action. The prompt is kept in msgbox so that the next Escape closes it.
	/// </summary>
	public void ExitUpdate( )
	{
		if ( false == Input.GetKeyDown( KeyCode.Escape ) ) {
			return;
		}

		if(null != msgbox ) {
			MonoSingletonBase<UIMsgBoxMgr>.instance.CloseMsgBox(msgbox);
			return;
		}

		if ( m_state != eSTATE.NONE )
			return;

		if ( optionDlg.isOpen ) {
			optionDlg.OnClick_Close( );
			return;
		}

		if(misstionDlg.isOpen){
			misstionDlg.OnClick_Close();
			return ;
		}

		if(eventPopUpDlg.isOpen){
			eventPopUpDlg.OnClick_Close();
			return ;
		}

		msgbox = MonoSingletonBase<UIMsgBoxMgr>.instance.OpenMsgBox(
					XcSingleton<TableMgr>.Instance.stringTable.GetText( 28 ),
					UIMsgBox.eBTN_TYPE.OK_CANCEL_BTN,
					UIMsgBoxMgr.eMSG_BOX_TYPE.normal,
					Application.Quit );
	}
}
