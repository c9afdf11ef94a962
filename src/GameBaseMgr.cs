using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using GameDefine;

/// <summary>
/// The game's state across scenes: the map being played, the event group, a result for the next
/// scene, and the scene switches, each starting its scene's music. Created on first access and
/// kept across scene loads, like HttpMgr.
/// </summary>
public class GameBaseMgr : MonoBehaviour
{
	static private GameBaseMgr ms_instance = null;
	static public GameBaseMgr Instance
	{
		get
		{
			if( null == ms_instance )
			{
				GameObject gameObj = new GameObject( "GameBaseMgr" );
				ms_instance = gameObj.AddComponent< GameBaseMgr >();
				DontDestroyOnLoad( gameObj );
			}

			return ms_instance;
		}
	}

	MapRecord m_mapRecord = null;

	/// <summary>
	/// The wave shown on the play screen (1-based) and the map's number of waves.
	/// </summary>
	public int stageWaveIndex = 0;
	public int totalStageWaveIndex = 0;

	/// <summary>
	/// Carried to the next scene: a stage room stage was cleared, the character a reward gave.
	/// </summary>
	public bool isStageClear = false;
	public int rewardCollectIndex = -1;

	/// <summary>
	/// The event window whose stages are played one after another, and the stage reached.
	/// </summary>
	public int eventStageGroupIndex = 0;
	int m_eventStageStep = 0;

	public MapRecord getMapRecord{	get{ return m_mapRecord; }	}

	public void CheckLoad()
	{
		XcSingleton<TableMgr>.Instance.CheckLoad();
		XcSingleton<GameInfoMgr>.Instance.CheckLoad();
	}

	public static RewardRecordData GetRewardRecordData( int _star, eMAP_KIND _kind, int _typeIndex )
	{
		return XcSingleton<TableMgr>.Instance.rewardTable.GetRecord( _star, _kind, _typeIndex );
	}

	/// <summary>
	/// The scene loads at the end of this frame; the music lives under SoundMgr, so it goes on.
	/// </summary>
	void LoadScene( string _name, SoundAnimation.eKIND _bgm )
	{
		SceneManager.LoadScene( _name );
		SoundMgr.Instance.PlayBgm( _bgm );
	}

	public void OpenMainScene()
	{
		LoadScene( "main", SoundAnimation.eKIND.MAIN );
	}

	/// <summary>
	/// The options are a dialog of the lobby, so this is the lobby.
	/// </summary>
	public void OpenOptionScene()
	{
		OpenMainScene();
	}

	public void OpenRoomScene()
	{
		LoadScene( "room", SoundAnimation.eKIND.ROOM );
	}

	public void OpenStageRoomScene()
	{
		LoadScene( "stageroom", SoundAnimation.eKIND.ROOM );
	}

	/// <summary>
	/// The play scene with the first tutorial map of the table (tutorial maps are in group 0).
	/// </summary>
	public void OpenTutorialScene()
	{
		CheckLoad();
		List<MapRecord> list = XcSingleton<TableMgr>.Instance.mapTable.GetGroupList( eMAP_KIND.tutorial, 0 );
		if( list.Count <= 0 )
		{
			Debug.LogError( "GameBaseMgr::OpenTutorialScene()[ no tutorial map ]" );
			return;
		}
		StartGame( list[ 0 ] );
	}

	public void StartGame( int _mapIndex )
	{
		CheckLoad();
		StartGame( XcSingleton<TableMgr>.Instance.mapTable.GetRecord( _mapIndex ) );
	}

	public void StartGame( MapRecord _record )
	{
		if( null == _record )
		{
			Debug.LogError( "GameBaseMgr::StartGame()[ null == _record ]" );
			return;
		}

		m_mapRecord = _record;
		stageWaveIndex = 1;
		totalStageWaveIndex = _record.waveCount;

		LoadScene( "play", eMAP_KIND.tutorial == _record.type_kind ? SoundAnimation.eKIND.TUTORIAL : SoundAnimation.eKIND.PLAY );
	}

	public void OpenEventStageScene( int _group )
	{
		eventStageGroupIndex = _group;
		m_eventStageStep = 0;
		StartEventStage();
	}

	/// <summary>
	/// The event group has a stage after the one being played.
	/// </summary>
	public bool isEventStageLeft
	{
		get { return m_eventStageStep + 1 < XcSingleton<TableMgr>.Instance.mapTable.GetGroupList( eMAP_KIND.event_stage, eventStageGroupIndex ).Count; }
	}

	public void NextEventStageStart()
	{
		++m_eventStageStep;
		StartEventStage();
	}

	/// <summary>
	/// Past the group's last stage it goes back to the lobby.
	/// </summary>
	void StartEventStage()
	{
		CheckLoad();
		List<MapRecord> list = XcSingleton<TableMgr>.Instance.mapTable.GetGroupList( eMAP_KIND.event_stage, eventStageGroupIndex );
		if( m_eventStageStep < list.Count )
			StartGame( list[ m_eventStageStep ] );
		else
			OpenMainScene();
	}
}
