using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The stage room: its layout, the start popup, the seed swap, the gold packs and sharing, played
/// through the player as a user does.
/// </summary>
public class StageRoomTests
{
	// The screens printed by each `show`, in order.
	static string[][] Shows(string _output)
	{
		// Carriage returns go first. Text before the first show is dropped and each screen ends at
		// the next prompt.
		return _output.Replace("\r", "").Split("> show\n").Skip(1).Select(s => s.Split("\n> ")[0].Split('\n')).ToArray();
	}

	const string DLG = "Canvas/UIStageRoomDlg/";
	const string POPUP = DLG + "startPopup/";

	// From the lobby's stage room button, with the player's gameData when given.
	static string Room(string _commands, string _gameData = null, string _prefsDir = null)
	{
		// Tutorial 2 is set before the intro loads. gameData is set only when given, so null
		// leaves a new player.
		return PlayerRun.Run("intro", "wait 6\nclick btnStageRoom\nwait 1\n" + _commands, () =>
		{
			PlayerPrefs.SetInt("tutorial", 2);
			if (null != _gameData)
				PlayerPrefs.SetString("gameData", _gameData);
		}, _prefsDir);
	}

	static string GameData(int _gold, int _seed, int _stageIdx)
	{
		return "{\"gold\":" + _gold + ",\"seed\":" + _seed + ",\"stageIdx\":" + _stageIdx + "}";
	}

	static string NewShareDir()
	{
		string dir = Path.Combine(Path.GetTempPath(), "game-share-" + Guid.NewGuid().ToString("N"));
		// This is set in this process so the players started from it share into a fresh folder.
		// Each test clears it in finally.
		Environment.SetEnvironmentVariable("GAME_SHARE_DIR", dir);
		return dir;
	}

	static int Shared(string _dir)
	{
		// A folder that was never made counts as nothing shared.
		return Directory.Exists(_dir) ? Directory.GetFiles(_dir).Length : 0;
	}

	[Fact]
	public void NewPlayer_StartsStage1_WinsIt_AndBackInTheRoomStage1OpensWithItsEffect()
	{
		string dir = NewShareDir();
		string prefs = PlayerRun.NewPrefsDir();
		try
		{
			string output = Room("scene\nshow\ntap click\nshow\nclick btnStart\nwait 3\nscene\ntap sc_1a\ntap sc_1b\ntap sc_1c\nwait 4\nshow\n"
				+ "click stageClearResultDlg/btnScreenShot\nwait 1\nclick btnMain\nwait 0.5\nshow\nwait 1\nshow\nclick btnBack\nwait 1\nscene\n", null, prefs);
			string[][] shows = Shows(output);

			Assert.Contains("scene: stageroom", output);
			Assert.Contains("StageClearRoomMgr/stage1/startBtn/click", shows[0]);
			Assert.Contains(DLG + "seed/textGold \"50\"", shows[0]);
			// Stage 1 costs 10 seeds: 50 at the start, 40 after the first clear.
			Assert.Contains(POPUP + "needParent/textNeed \"10\"", shows[1]);
			Assert.Contains("scene: play", output);
			// Stage 1's reward is character 1.
			Assert.Contains("Canvas/UIPlayDlg/stageClearResultDlg/attachRewardChar/char_01(Clone)", shows[2]);
			Assert.Equal(1, Shared(dir));
			// Back in the room: progress at stage 2, seeds charged once; stage 1 opens a second later.
			Assert.Contains("StageClearRoomMgr/stage2/startBtn/click", shows[3]);
			Assert.Contains(DLG + "seed/textGold \"40\"", shows[3]);
			Assert.DoesNotContain("StageClearRoomMgr/stage1/cr_lv_fx(Clone)", shows[3]);
			Assert.Contains("StageClearRoomMgr/stage1/cr_lv_fx(Clone)", shows[4]);
			string saved = File.ReadAllText(Path.Combine(prefs, "prefs.txt")).Replace("\\u0022", "");
			Assert.Contains("stageIdx:2", saved);
			Assert.Contains("tableIdx:1", saved);
			Assert.EndsWith("scene: main", output.Trim());
		}
		finally
		{
			Environment.SetEnvironmentVariable("GAME_SHARE_DIR", null);
		}
	}

	// Only a first clear costs seeds; later stages don't open; a won replay shows no reward but is reported.
	[Fact]
	public void Popup_ShowsCostAndSkillReward_OnlyForTheNextStage_AndAReplayIsFree()
	{
		string prefs = PlayerRun.NewPrefsDir();
		// 30 gold, 40 seeds, progress at stage 4. The next stage costs 20 seeds, stage 6 is past
		// progress, and stage 2 is a replay.
		string output = Room("tap click\nshow\nclick btnClose\nwait 1\ntap stage6\nshow\ntap stage2\nshow\nclick btnStart\nwait 3\nscene\n"
			+ "tap sc_1a\ntap sc_1b\ntap sc_1c\nwait 4\nshow\n", GameData(30, 40, 4), prefs);
		string[][] shows = Shows(output);

		Assert.Contains(POPUP + "needParent/textNeed \"20\"", shows[0]);
		Assert.Contains(POPUP + "rewardParent/textTrap \"1\"", shows[0]);
		Assert.DoesNotContain(shows[1], l => l.StartsWith(POPUP));
		Assert.Contains(POPUP + "btnStart", shows[2]);
		Assert.DoesNotContain(POPUP + "needParent", shows[2]);
		Assert.Contains("scene: play", output);
		Assert.Contains("Canvas/UIPlayDlg/stageClearResultDlg/success0", shows[3]);
		Assert.DoesNotContain(shows[3], l => l.Contains("stageClearResultDlg/imgReward"));
		Assert.Contains("Analytics: GameEventResult stage=2, success=True", output);
		// The replay leaves the seeds at 40.
		Assert.Contains("seed\\u0022:40", File.ReadAllText(Path.Combine(prefs, "prefs.txt")));
	}

	[Fact]
	public void SeedsShort_StartOpensTheSwap_AndASwapLetsItStart()
	{
		string prefs = PlayerRun.NewPrefsDir();
		// 30 gold and 5 seeds fall short of stage 1's 10 seeds. The swap turns 10 gold into 100
		// seeds (30 to 20, 5 to 105), and the start then charges 10, leaving 95.
		string output = PlayerRun.Run("stageroom", "tap click\nclick btnStart\nscene\nshow\nclick " + DLG + "changeDlg/slotList0/btnClick\nshow\nclick btnOk\nclick btnStart\nwait 1\nscene\n",
			() => PlayerPrefs.SetString("gameData", GameData(30, 5, 1)), prefs);
		string[][] shows = Shows(output);

		Assert.Contains("scene: stageroom", output);
		Assert.Contains(DLG + "changeDlg/slotList0/textRewardSeed \"100 seeds\"", shows[0]);
		Assert.Contains("Canvas/UIMsgBoxMgr/UIMsgBox(Clone)/textMsg \"You got 100 seeds.\"", shows[1]);
		Assert.Contains(DLG + "gold/textGold \"20\"", shows[1]);
		Assert.Contains(DLG + "seed/textGold \"105\"", shows[1]);
		Assert.Contains("scene: play", output);
		Assert.Contains("seed\\u0022:95", File.ReadAllText(Path.Combine(prefs, "prefs.txt")));
	}

	// Gold short for a swap: the gold packs open with the store's prices; the store answers unpaid.
	[Fact]
	public void GoldShort_SwapOpensTheGoldPacks_AndAPurchaseIsUnpaidAndGrantsNothing()
	{
		// With 5 gold even the first swap, which costs 10, cannot be paid.
		string output = Room("tap click\nclick btnStart\nclick " + DLG + "changeDlg/slotList0/btnClick\nshow\nclick " + DLG + "inappDlg/slotList3/btnClick\nwait 1\nshow\n", GameData(5, 5, 1));
		string[][] shows = Shows(output);

		Assert.Contains(DLG + "inappDlg/slotList0/textGold \"$0.99\"", shows[0]);
		Assert.Contains(DLG + "inappDlg/slotList3/textMoney \"500\"", shows[0]);
		Assert.Contains("Store: gold_4 $9.99 unpaid, payment declined", output);
		// The declined purchase leaves gold at 5.
		Assert.Contains(DLG + "gold/textGold \"5\"", shows[1]);
	}

	static string[] Materials()
	{
		// Material names of stages 1 to 6, in order.
		return Enumerable.Range(1, 6).Select(i => Host.Find("StageClearRoomMgr/stage" + i + "/body").GetComponent<Renderer>().sharedMaterial.name).ToArray();
	}

	// Materials and the camera's turn are not shown by the player: in-process.
	[Fact]
	public void Layout_ClearedStagesOpen_TheRestDisabled_AndAClearOpensItsSlotASecondLater()
	{
		// A fresh prefs folder keeps this in-process run off other tests' data.
		Environment.SetEnvironmentVariable("GAME_PREFS_DIR", PlayerRun.NewPrefsDir());
		GameBaseMgr.Instance.CheckLoad();
		GameDataManagement data = XcSingleton<GameInfoMgr>.Instance.gameData;
		try
		{
			GameBaseMgr.Instance.isStageClear = false;
			// At progress stage 3, stages 1 and 2 are open and the start button is on stage 3. The
			// camera turns 60 degrees a stage, so stage 3 sits at 120 and stage 2 at 60.
			data.SetStageIdx(3);
			Host.LoadScene("stageroom");
			Host.Frame();
			string[] open = { "stage_room", "stage_room", "unClear", "unClear", "unClear", "unClear" };
			Assert.Equal(open, Materials());
			Assert.Equal("stage3", Host.Find("startBtn").transform.parent.name);
			Assert.Equal(120f, GameLogicMgr.instance.transform.eulerAngles.y, 1);

			// Stage 2 just cleared: closed and faced at first, then opened while the camera turns on.
			GameBaseMgr.Instance.isStageClear = true;
			Host.LoadScene("stageroom");
			Host.Frame();
			Assert.Equal("unClear", Materials()[1]);
			Assert.Equal(60f, GameLogicMgr.instance.transform.eulerAngles.y, 1);
			// 1.2 s passes the one-second delay before stage 2 opens.
			Host.Wait(1.2f);
			Assert.Equal(open, Materials());
			Assert.NotNull(Host.Find("stage2/cr_lv_fx(Clone)"));
			// The room resets the flag once the slot opens, so a later load does not replay it.
			Assert.False(GameBaseMgr.Instance.isStageClear);
			// Another second lets the camera finish its turn on to stage 3.
			Host.Wait(1f);
			Assert.Equal(120f, GameLogicMgr.instance.transform.eulerAngles.y, 1);
		}
		finally
		{
			// The singleton state is shared by every in-process test, so it is put back even on
			// failure.
			GameBaseMgr.Instance.isStageClear = false;
			data.SetStageIdx(1);
		}
	}

	[Fact]
	public void Share_TheScreenshotButtonSharesTheScreen_OnlyWhenThePermissionIsGranted()
	{
		string dir = NewShareDir();
		try
		{
			string output = PlayerRun.Run("stageroom", "click btnScreenShot\nwait 1\n");
			Assert.Contains("Permission android.permission.WRITE_EXTERNAL_STORAGE: granted", output);
			Assert.Equal(1, Shared(dir));

			// The player started next inherits this variable and is denied, so the share count
			// stays at 1.
			Environment.SetEnvironmentVariable("GAME_DENY_PERMISSIONS", "1");
			output = PlayerRun.Run("stageroom", "click btnScreenShot\nwait 1\n");
			Assert.Contains("Permission android.permission.WRITE_EXTERNAL_STORAGE: denied", output);
			Assert.Equal(1, Shared(dir));
		}
		finally
		{
			Environment.SetEnvironmentVariable("GAME_DENY_PERMISSIONS", null);
			Environment.SetEnvironmentVariable("GAME_SHARE_DIR", null);
		}
	}

	// Nothing in the scripts opens the screenshot dialog (a button's scene wiring does): in-process.
	[Fact]
	public void ScreenShotDlg_ShowsItsCapture_AndFacebookSharesIt()
	{
		string dir = NewShareDir();
		try
		{
			Environment.SetEnvironmentVariable("GAME_PREFS_DIR", PlayerRun.NewPrefsDir());
			Host.LoadScene("stageroom");
			Host.Frame();
			UIScreenShotDlg dlg = Host.Find("screenShotDlg").GetComponent<UIScreenShotDlg>();
			Button facebook = Host.Find("btnFacebook").GetComponent<Button>();
			Assert.False(dlg.isOpen);

			dlg.Open();
			Host.Frame();
			Assert.True(dlg.isOpen);
			Assert.NotNull(dlg.texture.sprite);
			// The capture is taken at the screen's full width.
			Assert.Equal(Screen.width, dlg.texture.sprite.texture.width);

			facebook.onClick.Invoke();
			// Facebook sharing writes one file into the fresh share folder.
			Assert.Equal(1, Shared(dir));
		}
		finally
		{
			Environment.SetEnvironmentVariable("GAME_SHARE_DIR", null);
		}
	}
}
