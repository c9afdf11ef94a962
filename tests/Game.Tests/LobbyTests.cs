/*
 * Runs the game through PlayerRun with a script of commands such as wait, scene, show, click,
 * drag, key and toggle, then checks the printed output: scene names and, after each show, one line
 * per object path with its text in quotes or a toggle's state in brackets. Lobby puts wait 6 in
 * front of the commands and sets pref tutorial to 2, so the intro opens the lobby instead of the
 * tutorial. Runs that share a prefs folder see each other's saves. Shows cuts the output into one
 * array per show. Two tests drive Host and GameBaseMgr in-process for what the printed output does
 * not carry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using GameDefine;
using UnityEngine;
using Xunit;

/// <summary>
/// The start, the lobby, its pieces and the sound, played through the player as a user does.
/// </summary>
public class LobbyTests
{
	/// <summary>
	/// The talk line's text changes with the group, so tests match this prefix with StartsWith.
	/// </summary>
	const string TALK = "Canvas/UIMainDlg/stageLevelTalk/textDest \"";
	const string QUIT_BOX = "Canvas/UIMsgBoxMgr/UIMsgBox(Clone)/textMsg \"Quit the game?\"";

	// The intro with the tutorial done (pref "tutorial" 2): the lobby opens after 5 s.
	static string Lobby(string _commands, string _prefsDir = null)
	{
		// wait 6 gives one second beyond the 5 s the intro takes to open the lobby.
		return PlayerRun.Run("intro", "wait 6\n" + _commands, () => PlayerPrefs.SetInt("tutorial", 2), _prefsDir);
	}

	static string[] Lines(string _output)
	{
		// Drops \r before splitting, so output with either line ending compares line by line.
		return _output.Replace("\r", "").Split('\n');
	}

	// The screens printed by each `show`, in order.
	static string[][] Shows(string _output)
	{
		// Each chunk after a "> show" line ends at the next "> " prompt: "a\n> show\nx\ny\n> wait
		// 1\n" gives [[x, y]]. Skip(1) drops the text before the first show, and a show at the
		// very end keeps a trailing empty line.
		return _output.Replace("\r", "").Split("> show\n").Skip(1).Select(s => s.Split("\n> ")[0].Split('\n')).ToArray();
	}

	[Fact]
	public void Start_FirstRun_OpensTheTutorialAfterFiveSeconds()
	{
		// wait 4 falls before the 5 s switch and wait 2 falls after it, so both scenes are
		// printed.
		string output = PlayerRun.Run("intro", "wait 4\nscene\nwait 2\nscene\nshow\n");

		Assert.Contains("scene: intro", Lines(output));
		Assert.Contains("scene: play", Lines(output));
		Assert.Contains("SoundMgr/sound_story(Clone)", Shows(output)[0]);
	}

	[Fact]
	public void Start_TutorialDone_OpensTheLobbyWithItsTexts()
	{
		string[] lobby = Shows(Lobby("scene\nshow\n"))[0];

		Assert.Contains("SoundMgr/sound_main(Clone)", lobby);
		Assert.Contains("Canvas/UIMainDlg/btnPlay/label \"Play\"", lobby);
		Assert.Contains("Canvas/UIMainDlg/roomAction/btnEnter/label \"Room\"", lobby);
		// Gold and seed are matched by a pattern of digits and commas, so any amount passes.
		Assert.Contains(lobby, l => Regex.IsMatch(l, "^Canvas/UIMainDlg/gold/textGold \"[0-9,]+\"$"));
		Assert.Contains(lobby, l => Regex.IsMatch(l, "^Canvas/UIMainDlg/seed/textGold \"[0-9,]+\"$"));
		Assert.DoesNotContain(lobby, l => l.StartsWith(TALK));
	}

	[Fact]
	public void Ring_LockedGroupShowsTheTalk_OpenGroupThePlayButton_WhichStartsThePlay()
	{
		// The first drag swipes left from 900 to 450 to bring up a locked group, and the second
		// swipes back, with a wait before the next show.
		string output = Lobby("drag 900 360 450 360\nclick btnLock\nshow\ndrag 450 360 900 360\nwait 1\nshow\nclick btnPlay\nwait 1\nscene\nshow\n");
		string[][] shows = Shows(output);

		// Group 2 needs one character and two shop items: a new player has none.
		Assert.Contains(shows[0], l => l.StartsWith(TALK + "To open: collect 1 "));
		// Clicking the lock plays the fail sound.
		Assert.Contains("SoundMgr/sound/play_fail", shows[0]);
		Assert.DoesNotContain(shows[1], l => l.StartsWith(TALK));
		Assert.Contains("scene: play", Lines(output));
		Assert.Contains(shows[2], l => l.StartsWith("SoundMgr/sound_play"));
		// In the play scene the main music is gone and a play track is present.
		Assert.DoesNotContain("SoundMgr/sound_main(Clone)", shows[2]);
	}

	// The ring greys exactly the locked groups (in-process: colours are not shown by the player).
	[Fact]
	public void Ring_GreysTheLockedGroups()
	{
		// In-process setup: the prefs folder and pref come first, then the scene is loaded and
		// given one frame before its colours are read.
		Environment.SetEnvironmentVariable("GAME_PREFS_DIR", PlayerRun.NewPrefsDir());
		PlayerPrefs.SetInt("tutorial", 2);
		Host.LoadScene("main");
		Host.Frame();

		for (int group = 1; group <= 4; group++)
		{
			Color color = Host.Find("group" + group + "/body").GetComponent<MeshRenderer>().material.color;
			// The expected colour comes from the same IsOpenStageGroupIndex, so the check holds
			// for any player state.
			Assert.Equal(XcSingleton<GameInfoMgr>.Instance.IsOpenStageGroupIndex(group) ? Color.white : Color.gray, color);
		}
	}

	[Fact]
	public void Escape_OpensTheQuitBox_AndASecondOneClosesIt()
	{
		string[][] shows = Shows(Lobby("key Escape\nshow\nkey Escape\nshow\n"));

		Assert.Contains(QUIT_BOX, shows[0]);
		Assert.DoesNotContain(QUIT_BOX, shows[1]);
	}

	// The lobby keeps the box it opened; once closed by a button, Escape opens a new one.
	[Fact]
	public void QuitBox_CancelClosesIt_ThenEscapeOpensItAgain_AndOkQuits()
	{
		// After Cancel closes the box, a second Escape must open a fresh one; Ok quits, and the
		// third show is never printed, which is why exactly two shows are expected.
		string output = Lobby("key Escape\nclick btnCancel\nshow\nkey Escape\nshow\nclick btnOk\nshow\n");
		string[][] shows = Shows(output);

		Assert.DoesNotContain(QUIT_BOX, shows[0]);
		Assert.Contains(QUIT_BOX, shows[1]);
		Assert.Contains("Application.Quit", Lines(output));
		Assert.Equal(2, shows.Length);
	}

	[Fact]
	public void LobbyPieces_TalkAndRankRunAndTheEntranceOpensTheRoom()
	{
		// 22 rounds of wait 1 and show give about 22 s of lobby, so the talk bubble and the rank
		// pieces each get a chance to appear.
		string output = Lobby(string.Concat(Enumerable.Repeat("wait 1\nshow\n", 22)) + "click btnEnter\nwait 1\nscene\nshow\n");
		string[][] shows = Shows(output);
		// All shows are flattened, since each piece may appear in any of them.
		string[] all = shows.SelectMany(s => s).ToArray();

		// A line ending in a space and two quotes has empty text, so only a talk with words
		// counts.
		Assert.Contains(all, l => l.StartsWith("Canvas/UIMainDlg/talkSystem/bubble/textTalk \"") && !l.EndsWith(" \"\""));
		Assert.Contains("Canvas/UIMainDlg/roomTalk", all);
		Assert.Contains("Canvas/UIMainDlg/rankScore/img1", all);
		Assert.Contains("Canvas/UIMainDlg/rankScore/img2", all);
		Assert.Contains("scene: room", Lines(output));
		// The room scene plays its own music.
		Assert.Contains("SoundMgr/sound_room(Clone)", shows.Last());
	}

	[Fact]
	public void Sound_ButtonsPlayTheirSound_AndTheVolumesAreKept()
	{
		string dir = PlayerRun.NewPrefsDir();
		string first = Lobby("click btnOption\nshow\ntoggle toggleSound off\ntoggle toggleBgm off\n", dir);
		// The second run shares dir and passes no setup, so it relies on the first run's prefs
		// both for the tutorial state and for the two toggles.
		string second = PlayerRun.Run("intro", "wait 6\nclick btnOption\nshow\n", null, dir);

		Assert.Contains("SoundMgr/sound/play_on_02", Shows(first)[0]);
		string[] again = Shows(second)[0];
		// With sound off, clicking the option button plays no click sound.
		Assert.DoesNotContain("SoundMgr/sound/play_on_02", again);
		Assert.Contains("Canvas/UIMainDlg/optionDlg/toggleSound [off]", again);
		Assert.Contains("Canvas/UIMainDlg/optionDlg/toggleBgm [off]", again);
	}

	[Fact]
	public void EventGroup_PlaysItsStagesInTurn_ThenGoesBackToTheLobby()
	{
		// In-process: the prefs folder is set before CheckLoad, and the tables are read after it.
		Environment.SetEnvironmentVariable("GAME_PREFS_DIR", PlayerRun.NewPrefsDir());
		GameBaseMgr mgr = GameBaseMgr.Instance;
		mgr.CheckLoad();
		List<MapRecord> stages = XcSingleton<TableMgr>.Instance.mapTable.GetGroupList(eMAP_KIND.event_stage, 2);
		// At least two stages, so the loop below runs.
		Assert.True(stages.Count >= 2);

		mgr.OpenEventStageScene(2);
		Host.Frame();
		Assert.Equal("play", Host.activeScene);
		Assert.Same(stages[0], mgr.getMapRecord);
		Assert.Equal(1, mgr.stageWaveIndex);
		// Opening the group starts its first stage at wave 1 of that stage's waveCount.
		Assert.Equal(stages[0].waveCount, mgr.totalStageWaveIndex);

		for (int i = 1; i < stages.Count; i++)
		{
			mgr.NextEventStageStart();
			Assert.Same(stages[i], mgr.getMapRecord);
		}
		// One call past the last stage leaves the group, and after a frame the main scene is
		// active.
		mgr.NextEventStageStart();
		Host.Frame();
		Assert.Equal("main", Host.activeScene);
	}
}
