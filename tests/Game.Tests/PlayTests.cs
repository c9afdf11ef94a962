/*
 * Tests the play scene first through the built player, entering from the lobby's play button and
 * reading printed screens, then in-process with StartMap and direct calls. The lobby's random map
 * pick is steered by s_toMap12, which finds once how many leave-and-replay rounds come before map
 * 12; Play puts that prefix ahead of each script. Player-run tests that check saving pass their
 * own prefs folder and read prefs.txt afterward. In-process tests start a map in a fresh prefs
 * folder, read GameLogicMgr.instance and UIPlayDlg.instance, and advance time with Host.Wait and
 * Host.Frame.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// A stage played through the player from the lobby's play button (map 12: stage_01, two waves of
/// three targets, 90 s, reward 3 gold), then the rules in-process.
/// </summary>
public class PlayTests
{
	const string LIST = "Canvas/UIPlayDlg/misstionList/";
	const string TIMER = "Canvas/UIPlayDlg/playTimer/textTime \"";
	/// <summary>
	/// A drag with no length at a corner acts as a tap on empty space: a miss.
	/// </summary>
	const string MISS = "drag 10 10 10 10\n";

	// The lobby picks one of group 1's two maps at random (a fixed seed): this many plays left at
	// once through the pause dialog come before the timed map 12.
	static readonly Lazy<string> s_toMap12 = new Lazy<string>(() =>
	{
		// Each round pauses, returns to the main scene and presses play again, moving the lobby's
		// random pick on by one.
		const string AGAIN = "click btnPause\nclick pauseDlg/btnMain\nwait 2\nclick btnPlay\nwait 2\n";
		for (int n = 0; n < 8; n++)
		{
			// Tries 0 to 7 rounds, each in a fresh player; the first whose play screen prints a
			// timer line, which only the timed map has, gives the prefix. Lazy runs this once and
			// shares the result with every test.
			string prefix = string.Concat(Enumerable.Repeat(AGAIN, n));
			if (PlayerRun.Run("intro", "wait 6\nclick btnPlay\nwait 2\n" + prefix + "show\n", () => PlayerPrefs.SetInt("tutorial", 2)).Contains(TIMER))
				return prefix;
		}
		throw new InvalidOperationException("the lobby never picked map 12");
	});

	// From the lobby into the play scene of map 12, past the first wave's ready dialog.
	static string Play(string _commands, string _gameData = null, string _prefsDir = null)
	{
		// When _gameData is given it replaces the saved game data before the player starts.
		return PlayerRun.Run("intro", "wait 6\nclick btnPlay\nwait 2\n" + s_toMap12.Value + _commands, () =>
		{
			PlayerPrefs.SetInt("tutorial", 2);
			if (null != _gameData)
				PlayerPrefs.SetString("gameData", _gameData);
		}, _prefsDir);
	}

	static string[][] Shows(string _output)
	{
		return _output.Replace("\r", "").Split("> show\n").Skip(1).Select(s => s.Split("\n> ")[0].Split('\n')).ToArray();
	}

	static int Timer(string[] _show)
	{
		// For a line ending in textTime "87" this takes what follows the quote, strips the closing
		// quote and returns 87.
		string line = _show.First(l => l.StartsWith(TIMER));
		return int.Parse(line.Substring(TIMER.Length).TrimEnd('"'));
	}

	[Fact]
	public void Play_FromTheLobby_BuildsTheStage_AndATapFindsATarget()
	{
		// The second show comes a second after the tap, so the found slot has had time to leave
		// the list.
		string output = Play("scene\nshow\ntap s1_1a\nwait 1\nshow\n");
		string[][] shows = Shows(output);

		Assert.Contains("scene: play", output);
		Assert.Contains("StageMgr/stage_01(Clone)/wave0/s1_1a", shows[0]);
		Assert.Contains("Canvas/UIPlayDlg/textShowCurStage \"1/2\"", shows[0]);
		Assert.Contains(LIST + "slotList0/ani(Clone)", shows[0]);
		Assert.DoesNotContain("ERROR", output);
		// The found target's slot ran off the list; the others stay.
		Assert.DoesNotContain(LIST + "slotList0/ani(Clone)", shows[1]);
		Assert.Contains(LIST + "slotList1/ani(Clone)", shows[1]);
		Assert.DoesNotContain("SoundMgr/sound/play_touch_fail", shows[1]);
	}

	[Fact]
	public void Miss_SpendsGaugeWithTheFailSound_AndAnEmptyGaugeRefusesTaps()
	{
		// One miss, then three more and a tap on a real target; by the second show the gauge is
		// empty.
		string output = Play(MISS + "show\n" + MISS + MISS + MISS + "tap s1_1a\nshow\n");
		string[][] shows = Shows(output);

		Assert.Contains("SoundMgr/sound/play_touch_fail", shows[0]);
		Assert.DoesNotContain("Canvas/UIPlayDlg/notouchImg", shows[0]);
		// Three misses empty the gauge of three: the next taps are refused, even on a target.
		Assert.Contains("Canvas/UIPlayDlg/notouchImg", shows[1]);
		Assert.Contains("SoundMgr/sound/play_touch_limit", shows[1]);
		Assert.Contains(LIST + "slotList0/ani(Clone)", shows[1]);
	}

	[Fact]
	public void LastTargetOfAWave_OpensTheNextWave_AndTheCounterMoves()
	{
		// Two taps leave wave 1 open; the third opens the ready dialog for wave 2 within half a
		// second, and two seconds later the dialog is gone, wave 1's objects are built and wave
		// 0's removed.
		string[][] shows = Shows(Play("tap s1_1a\ntap s1_1b\nshow\ntap s1_1c\nwait 0.5\nshow\nwait 2\nshow\n"));

		Assert.Contains("Canvas/UIPlayDlg/textShowCurStage \"1/2\"", shows[0]);
		Assert.Contains("Canvas/UIPlayDlg/readyDlg/textWave \"2/2\"", shows[1]);
		Assert.Contains("Canvas/UIPlayDlg/textShowCurStage \"2/2\"", shows[1]);
		Assert.Contains("StageMgr/stage_01(Clone)/wave1/s1_2a", shows[2]);
		Assert.DoesNotContain("StageMgr/stage_01(Clone)/wave0", shows[2]);
		Assert.Contains(LIST + "slotList0/ani(Clone)", shows[2]);
		Assert.DoesNotContain(shows[2], l => l.StartsWith("Canvas/UIPlayDlg/readyDlg"));
	}

	[Fact]
	public void LastWave_EndsInTheSuccessResult_WithTheRewardInTheSavedGold()
	{
		string dir = PlayerRun.NewPrefsDir();
		// Wait 3 lets the last wave finish and the result open; the menu button then returns to
		// the lobby, and the saved gold is checked both on screen and in prefs.txt.
		string output = Play("tap s1_1a\ntap s1_1b\ntap s1_1c\nwait 2\ntap s1_2a\ntap s1_2b\ntap s1_2c\nwait 3\nshow\nclick btnMenu\nwait 1\nscene\nshow\n", null, dir);
		string[][] shows = Shows(output);

		Assert.Contains("Canvas/UIPlayDlg/resultDlg/success", shows[0]);
		Assert.DoesNotContain("Canvas/UIPlayDlg/resultDlg/failed", shows[0]);
		Assert.Contains("Canvas/UIPlayDlg/resultDlg/textReward \"gold 3\"", shows[0]);
		Assert.Contains("scene: main", output);
		Assert.Contains("Canvas/UIMainDlg/gold/textGold \"33\"", shows[1]);
		Assert.Contains("\\u0022gold\\u0022:33", File.ReadAllText(Path.Combine(dir, "prefs.txt")));
	}

	[Fact]
	public void TimedMap_LeftAlone_WarnsAndFails()
	{
		string dir = PlayerRun.NewPrefsDir();
		// 80 s in, ten remain of 90, so the warning shows and no result yet; 13 s later the timer
		// is at 0 and the stage has failed.
		string[][] shows = Shows(Play("wait 80\nshow\nwait 13\nshow\n", null, dir));

		Assert.Contains("Canvas/UIPlayDlg/timeOverWarning", shows[0]);
		Assert.Contains("SoundMgr/Sound/play_danger", shows[0]);
		Assert.DoesNotContain(shows[0], l => l.StartsWith("Canvas/UIPlayDlg/resultDlg"));
		Assert.Contains(TIMER + "0\"", shows[1]);
		Assert.Contains("Canvas/UIPlayDlg/resultDlg/failed", shows[1]);
		Assert.DoesNotContain("Canvas/UIPlayDlg/resultDlg/success", shows[1]);
		Assert.Contains("Canvas/UIPlayDlg/resultDlg/textReward \"\"", shows[1]);
		Assert.DoesNotContain("\\u0022gold\\u0022:33", File.ReadAllText(Path.Combine(dir, "prefs.txt")));
	}

	[Fact]
	public void Skills_FindAndTime_SpendTheSavedCounts_AndAnEmptyOneDoesNothing()
	{
		string dir = PlayerRun.NewPrefsDir();
		// Saved game data with one find and one time skill; the third click uses find again at 0,
		// which must change nothing.
		string data = "{\"gold\":30,\"seed\":50,\"skill_find\":1,\"skill_time\":1,\"skill_trap\":0}";
		string[][] shows = Shows(Play("wait 1\nshow\nclick skillSlotList0/btnClick\nclick skillSlotList1/btnClick\nclick skillSlotList0/btnClick\nwait 1\nshow\n", data, dir));
		string prefs = File.ReadAllText(Path.Combine(dir, "prefs.txt"));

		Assert.Contains("Canvas/UIPlayDlg/skillSlotDlg/skillSlotList0/textCount \"1\"", shows[0]);
		Assert.Contains("Canvas/UIPlayDlg/skillSlotDlg/skillSlotList0/textCount \"0\"", shows[1]);
		Assert.Contains("Canvas/UIPlayDlg/skillSlotDlg/skillSlotList1/textCount \"0\"", shows[1]);
		// Find found the first target only; time added 10 s.
		Assert.DoesNotContain(LIST + "slotList0/ani(Clone)", shows[1]);
		Assert.Contains(LIST + "slotList1/ani(Clone)", shows[1]);
		// Time adds 10 s while about a second passes between the two shows; 8 leaves room for that
		// second and for rounding.
		Assert.True(Timer(shows[1]) >= Timer(shows[0]) + 8);
		Assert.Contains("\\u0022skill_find\\u0022:0", prefs);
		Assert.Contains("\\u0022skill_time\\u0022:0", prefs);
	}

	[Fact]
	public void Pause_StopsTheTimer_UntilClosed()
	{
		// The timer must hold through 5 s of pause and, once closed, drop by exactly the 3 s
		// waited.
		string[][] shows = Shows(Play("click btnPause\nshow\nwait 5\nshow\nclick pauseDlg/btnClose\nwait 3\nshow\n"));

		Assert.Contains("Canvas/UIPlayDlg/pauseDlg", shows[0]);
		Assert.Equal(Timer(shows[0]), Timer(shows[1]));
		Assert.DoesNotContain("Canvas/UIPlayDlg/pauseDlg", shows[2]);
		Assert.Equal(Timer(shows[0]) - 3, Timer(shows[2]));
	}

	[Fact]
	public void Trap_TheReadyCountWarns_ThenTheIceCoversTheScreenForItsTime()
	{
		// At 10 s the ice countdown reads 3; 3 s later the ice covers the screen and the countdown
		// is gone; within 4 s more the ice has cleared.
		string[][] shows = Shows(Play("wait 10\nshow\nwait 3\nshow\nwait 4\nshow\n"));

		Assert.Contains("Canvas/UIPlayDlg/readyCount_ice/textCount \"3\"", shows[0]);
		Assert.DoesNotContain("Canvas/UIPlayDlg/iceAction0", shows[0]);
		Assert.Contains("Canvas/UIPlayDlg/iceAction0", shows[1]);
		Assert.DoesNotContain(shows[1], l => l.StartsWith("Canvas/UIPlayDlg/readyCount_ice"));
		Assert.DoesNotContain("Canvas/UIPlayDlg/iceAction0", shows[2]);
	}

	// In-process: map _map is started as the lobby does and its play scene loaded.
	static GameLogicMgr StartMap(int _map)
	{
		Environment.SetEnvironmentVariable("GAME_PREFS_DIR", PlayerRun.NewPrefsDir());
		PlayerPrefs.SetInt("tutorial", 2);
		// Two frames let the play scene load and start before GameLogicMgr.instance is read.
		GameBaseMgr.Instance.StartGame(_map);
		Host.Frame();
		Host.Frame();
		return GameLogicMgr.instance;
	}

	static void FindAll(GameLogicMgr _logic)
	{
		// Copied first: finding a target takes it out of waveRightList, which would break
		// enumerating the live list.
		foreach (StageSlot slot in _logic.waveRightList.ToArray())
			slot.SetFind();
		Host.Frame();
	}

	[Fact]
	public void IsFindEnable_OnlyAnUnfoundTargetOfTheOpenWave_WhilePlayRuns()
	{
		GameLogicMgr logic = StartMap(11);
		StageSlot target = logic.waveRightList[0];
		// Wave 1 is still inactive, so inactive children are included to reach its first slot.
		StageSlot nextWave = StageMgr.instance.currentStage.wave[1].GetComponentsInChildren<StageSlot>(true)[0];

		Assert.Equal(3, logic.waveRightList.Count);
		// Play has not started during the first two seconds, so even a target of the open wave is
		// refused; the same holds while paused, for another wave, for null and once found.
		Assert.False(logic.IsFindEnable(target));
		Host.Wait(2);
		Assert.True(logic.IsFindEnable(target));
		Assert.False(logic.IsFindEnable(nextWave));
		Assert.False(logic.IsFindEnable(null));
		UIPlayDlg.instance.pauseDlg.Open();
		Assert.False(logic.IsFindEnable(target));
		UIPlayDlg.instance.pauseDlg.OnClick_Close();
		// SetFind succeeds once; a second call on the same target returns false.
		Assert.True(target.SetFind());
		Assert.False(target.SetFind());
		Assert.False(logic.IsFindEnable(target));
	}

	[Fact]
	public void WaveEnd_AllFoundOpensTheNextWave_AndTheLastOneSucceeds()
	{
		GameLogicMgr logic = StartMap(11);
		Host.Wait(2);
		StageSlot first = logic.waveRightList[0];
		FindAll(logic);
		Host.Frame();

		// After the first wave, the wave index is 0-based (1) and stageWaveIndex counts from 1
		// (2), matching the "2/2" printed on screen.
		Assert.Equal(1, logic.getWaveIdx);
		Assert.Equal(2, GameBaseMgr.Instance.stageWaveIndex);
		Assert.True(UIPlayDlg.instance.readyDlg.isOpen);
		Assert.DoesNotContain(first, logic.waveRightList);
		Assert.False(UIPlayDlg.instance.resultDlg.isOpen);

		Host.Wait(2);
		FindAll(logic);
		Host.Wait(2.5f);
		Assert.True(logic.isSuccess);
		Assert.True(UIPlayDlg.instance.resultDlg.isOpen);
		Assert.True(UIPlayDlg.instance.resultDlg.success.activeSelf);
	}

	[Fact]
	public void TimeOut_OnlyWhilePlayRuns_AndNeverOnAnUntimedMap()
	{
		// Map 12 lasts 90 s: 100 s paused must not end it, and 92 s unpaused must fail it. Map 11
		// has no timer, so its timer stays hidden and no result opens.
		GameLogicMgr logic = StartMap(12);
		Host.Wait(2);
		UIPlayDlg.instance.pauseDlg.Open();
		Host.Wait(100);
		Assert.False(UIPlayDlg.instance.resultDlg.isOpen);

		UIPlayDlg.instance.pauseDlg.OnClick_Close();
		Host.Wait(92);
		Assert.False(logic.isSuccess);
		Assert.True(UIPlayDlg.instance.resultDlg.failed.activeSelf);

		StartMap(11);
		Host.Wait(100);
		Assert.False(UIPlayDlg.instance.playTimer.gameObject.activeSelf);
		Assert.False(UIPlayDlg.instance.resultDlg.isOpen);
	}

	[Fact]
	public void Gauge_ATapNeedsMoreThanItsCost_AndRefillsOnlyUnpaused()
	{
		StartMap(11);
		Host.Wait(2);
		UITimeGauage gauge = UIPlayDlg.instance.timegauage;
		// Two clicks from a full gauge leave it unusable; it must stay so through 2 s of pause and
		// refill within 0.5 s once play resumes.
		gauge.ResetData();
		gauge.SetClick();
		gauge.SetClick();

		Assert.False(gauge.isUseEnable);
		UIPlayDlg.instance.pauseDlg.Open();
		Host.Wait(2);
		Assert.False(gauge.isUseEnable);
		UIPlayDlg.instance.pauseDlg.OnClick_Close();
		Host.Wait(0.5f);
		Assert.True(gauge.isUseEnable);
	}

	static void Drag(float _x1, float _y1, float _x2, float _y2)
	{
		// Eleven pressed samples, i from 0 to 10, with a frame each, then a release at the end
		// point; Drag(400, 360, 800, 360) moves x by 40 per step.
		for (int i = 0; i <= 10; i++)
		{
			Input.SetMouse(new Vector3(_x1 + (_x2 - _x1) * i / 10f, _y1 + (_y2 - _y1) * i / 10f, 0), true);
			Host.Frame();
		}
		Input.SetMouse(new Vector3(_x2, _y2, 0), false);
		Host.Frame();
	}

	[Fact]
	public void Drag_TurnsAndRaisesTheCamera_WithoutATap_AndResetBringsItBack()
	{
		GameLogicMgr logic = StartMap(11);
		Host.Wait(2);
		Vector3 start = logic.transform.position;
		// The gauge amount is read before the drags: a drag must not spend it as a tap would.
		float amount = Gauge();

		Drag(400, 360, 800, 360);
		Assert.NotEqual(0f, logic.transform.eulerAngles.y);
		// The screen y falls from 500 to 300, and this downward drag must raise the camera.
		Drag(640, 500, 640, 300);
		Assert.True(logic.transform.position.y > start.y);
		Assert.Equal(amount, Gauge());

		Host.Find("btnReset").GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
		Assert.Equal(0f, logic.transform.eulerAngles.y);
		Assert.Equal(start.y, logic.transform.position.y);
	}

	static void Hold(string _path, float _seconds)
	{
		UIButton button = Host.Find(_path).GetComponent<UIButton>();
		button.OnPointerDown();
		Host.Wait(_seconds);
		button.OnPointerUp();
	}

	// The input panel's hold buttons: a turn at rot_speed, a zoom at zoom_speed within its two steps.
	[Fact]
	public void HoldButtons_TurnAndZoomWhileHeld_StopAtTheZoomSteps_AndResetBringsThemBack()
	{
		GameLogicMgr logic = StartMap(11);
		Host.Wait(2);
		// Opens the input panel whose hold buttons are used below.
		Host.Find("btnActive").GetComponent<UnityEngine.UI.Button>().onClick.Invoke();

		// Half a second left gives 270°, a full second right then gives 90°: a turn of 180° per
		// second either way.
		Hold("btnRot_left", 0.5f);
		Assert.Equal(270f, logic.transform.eulerAngles.y, 0.1f);
		Hold("btnRot_right", 1);
		Assert.Equal(90f, logic.transform.eulerAngles.y, 0.1f);
		// Two seconds of zooming out stop at -zoom_out; the position read a second after a short
		// zoom-in hold must be -26.
		Hold("btnZoom_min", 2);
		Assert.Equal(-logic.zoom_out, logic.cameraObj.localPosition.z, 0.01f);
		Hold("btnZoom_add", 0.2f);
		Host.Wait(1);
		Assert.Equal(-26f, logic.cameraObj.localPosition.z, 0.01f);

		Host.Find("btnReset").GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
		Assert.Equal(0f, logic.transform.eulerAngles.y, 0.1f);
		// Reset returns the camera to -zoom_start, and a one-second zoom-in from there reaches
		// -zoom_play.
		Assert.Equal(-logic.zoom_start, logic.cameraObj.localPosition.z, 0.01f);
		Hold("btnZoom_add", 1);
		Assert.Equal(-logic.zoom_play, logic.cameraObj.localPosition.z, 0.01f);
	}

	static float Gauge()
	{
		return UIPlayDlg.instance.timegauage.imgAmount.fillAmount;
	}

	// Each kind of map plays to the result of its kind, the event group through its two stages.
	[Fact]
	public void EveryMapKind_PlaysToItsOwnResult_WithoutErrors()
	{
		// Console output is captured so the run can be checked for ERROR and Exception lines after
		// all the map kinds have played.
		StringWriter log = new StringWriter();
		TextWriter old = Console.Out;
		Console.SetOut(log);
		try
		{
			// Map 101 clears to stageClearResultDlg; event stage 1 moves on to map record 32 after
			// its first stage and opens eventResultDlg after its second.
			GameLogicMgr logic = StartMap(101);
			Host.Wait(2);
			FindAll(logic);
			Host.Wait(2.5f);
			Assert.True(UIPlayDlg.instance.stageClearResultDlg.isOpen);

			GameBaseMgr.Instance.OpenEventStageScene(1);
			Host.Frame();
			Host.Wait(2);
			FindAll(GameLogicMgr.instance);
			Host.Wait(1);
			Assert.Equal(32, GameBaseMgr.Instance.getMapRecord.index);
			Host.Wait(2);
			FindAll(GameLogicMgr.instance);
			Host.Wait(2.5f);
			Assert.True(UIPlayDlg.instance.eventResultDlg.isOpen);
		}
		finally
		{
			// Restores the console before the log is asserted, so a failure still leaves later
			// output visible.
			Console.SetOut(old);
		}
		Assert.DoesNotContain("ERROR", log.ToString());
		Assert.DoesNotContain("Exception", log.ToString());
	}
}
