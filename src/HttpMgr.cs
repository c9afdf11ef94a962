/*
 * Keeps one persistent request manager, created on first use, that owns one component per request
 * type and starts their Send coroutines. It holds the session values that requests read and write:
 * uuid, token, user id, save time and a server clock. isInit becomes true once the user info reply
 * succeeds, and CheckVersion and CheckPost do nothing before then. isConnecting reflects only the
 * most recently sent request.
 */
using UnityEngine;
using System;

public class HttpMgr : MonoBehaviour
{
	private HttpBase m_currentHttp = null;

	static private HttpMgr ms_instance = null;
	static public HttpMgr Instance
	{
		get
		{
			if( null == ms_instance )
			{
				GameObject gameObj = new GameObject( "HttpMgr" );
				// AddComponent runs Awake at once, so the request components exist before the
				// instance is returned.
				ms_instance = gameObj.AddComponent< HttpMgr >();
				DontDestroyOnLoad( gameObj );
			}
			
			return ms_instance;
		}
	}

	public bool isInit = false;
	int m_GameUserID = -1;
	string m_uuid = string.Empty;
	string m_token = string.Empty;
	string m_url = "https://game-server.example";

	DateTime m_serverTime;
	float 	m_startTime;
	bool isVersionCheck = false;

	public bool isNeedOpenVersionDlg = false;

	public void CheckVersion()
	{
		if( isVersionCheck )
			return;
		
		if( !isInit )
			return;
		
		// Set before sending, so this method does not resend the version request, even if it
		// fails.
		isVersionCheck = true;
		
		SendHttp( version );
	}

	public void ResultVersion()
	{
		if( !HttpMgr.Instance.isNeedOpenVersionDlg )
			return;
		if( null == UIMainDlg.Instance )
			return;
		if( null != MonoSingletonBase<UITutorialPopupDlg>.instance )
			return;
		
		// Cleared first so the prompt appears once. Its OK button opens the review page through
		// OnEvent_Open.
		HttpMgr.Instance.isNeedOpenVersionDlg = false;
		
		MonoSingletonBase<UIMsgBoxMgr>.instance.OpenMsgBox( XcSingleton<TableMgr>.Instance.stringTable.GetText( (int)LanguageKey.VERSION_CHCEK ), UIMsgBox.eBTN_TYPE.OK_CANCEL_BTN, UIMsgBoxMgr.eMSG_BOX_TYPE.normal, new UnityEngine.Events.UnityAction( OnEvent_Open ), null, null );
	}

	void OnEvent_Open()
	{
		Application.OpenURL( Define.review_url );
	}

	public bool IsHavePost()
	{
		if( 0 < postInfo.postDataList.Count )
			return true;

		return false;
	}

	
	bool m_isInitCheckPost = false;

	public void CheckPost()
	{
		if( !isInit )
			return;
		if( isConnecting )
			return;
		if( m_isInitCheckPost )
			return;

		// The flag is never reset, so later calls do not send the post request again.
		m_isInitCheckPost = true;

		HttpMgr.Instance.postInfo.isOpenPostDlg = false;
		
		HttpMgr.Instance.SendHttp( HttpMgr.Instance.postInfo );
	}

	public string getUrl{	get{ return m_url; }	}

////////////////Http_Login
	public Http_Login login;
////////////////Http_UserInfo
	public Http_UserInfo userInfo;
////////////////Http_SaveGameData
	public Http_SaveGameData saveGameData;
////////////////Http_LoadGameData
	public Http_LoadGameData loadGameData;
	string m_saveTime = string.Empty;

////////////////Http_Post
	public Http_PostInfo postInfo;
	public Http_PostReceive postReceive;
////////////////Http_bugAdd
	public Http_bugAdd bugAdd;
////////////////Http_Inapp
	public Http_Inapp inapp;
////////////////Http_VersionCheck
	public Http_VersionCheck version;
////////////////Http_Coupon
	public Http_Coupon coupon;

	public string saveTime{	get{ return m_saveTime; } set{ m_saveTime = value; }	}
	public string uuid{		get{ return m_uuid; } set{ m_uuid = value; }	}
	public string token{	get{ return m_token; } set{ m_token = value; }	}
	public int GameUserID{	get{ return m_GameUserID; } set{ m_GameUserID = value; }	}

	public bool isConnecting
	{
		get
		{
			// False before any request has been sent.
			if( null == m_currentHttp )
				return false;

			return m_currentHttp.isConnecting;
		}
	}

	public void SetServerTime( string _time )
	{
		m_startTime = Time.realtimeSinceStartup;
		m_serverTime = DateTime.Parse( _time );
	}

	public DateTime GetCurrentTime()
	{
		float differTime = Time.realtimeSinceStartup - m_startTime;
		// Under one second of elapsed real time, the stored value is returned unchanged; otherwise
		// the time moves forward and the base resets. Example: set to 12:00:00 at realtime 10.0, a
		// call at 12.5 returns 12:00:02.5 and makes 12.5 the new base.
		if( differTime < 1)
			return m_serverTime;


		m_startTime = Time.realtimeSinceStartup;
		m_serverTime = m_serverTime.AddSeconds( differTime );

		return m_serverTime;
	}

	public void SendHttp( HttpBase _http )
	{
		if( null== _http )
			return;
		
		// No check is made for a request already running. The newest request replaces the one that
		// isConnecting reports.
		m_currentHttp = _http;

		// The coroutine runs on this manager, not on the request component.
		StartCoroutine( _http.Send() );
	}

	void Awake()
	{
		// The setting GAME_SERVER_URL points the game at another server (e.g. the stand-in).
		string url = Environment.GetEnvironmentVariable( "GAME_SERVER_URL" );
		// An empty or unset value keeps the built-in address.
		if( !string.IsNullOrEmpty( url ) )
			m_url = url;

		// All request components live on this GameObject and so share its lifetime across scene
		// loads.
		login = gameObject.AddComponent< Http_Login >();
		userInfo = gameObject.AddComponent< Http_UserInfo >();
		saveGameData = gameObject.AddComponent< Http_SaveGameData >();
		loadGameData = gameObject.AddComponent< Http_LoadGameData >();
		postInfo = gameObject.AddComponent< Http_PostInfo >();
		postReceive = gameObject.AddComponent< Http_PostReceive >();
		bugAdd = gameObject.AddComponent< Http_bugAdd >();
		inapp = gameObject.AddComponent< Http_Inapp >();
		version = gameObject.AddComponent< Http_VersionCheck >(); 
		coupon = gameObject.AddComponent< Http_Coupon >(); 
	}

	void Update()
	{
	
	}
}
