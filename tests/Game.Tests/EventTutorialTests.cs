using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The event stages and the tutorial, played through the player as a user does, then their rules.
/// </summary>
public class EventTutorialTests
{
	const string POPUP = "Canvas/UIMainDlg/UITutorialPopup(Clone)/";
	const string PAGE = "click Canvas/UIPlayDlg/UITutorialPopup(Clone)/chapterList";
	const string TEXT = "Canvas/UIPlayDlg/UITutorialPopup(Clone)/chapterList";
	const string MARKER = "Canvas/UIMainDlg/eventDlg/imgChiled";
	const string GOLD = "Canvas/UIMainDlg/gold/textGold ";
	const string RESULT = "Canvas/UIPlayDlg/eventResultDlg/";
	// The three targets of an event stage found, then the next stage or the result.
	const string EVENT_STAGE = "tap se_1a\ntap se_1b\ntap se_1c\nwait 3\n";

	// The screens printed by each `show`, in order.
	static string[][] Shows(string _output)
	{
		return _output.Replace("\r", "").Split("> show\n").Skip(1).Select(s => s.Split("\n> ")[0].Split('\n')).ToArray();
	}

	[Fact]
	public void Event_MarkerInTheWindow_PlaysTheStagesInTurn_RewardsAndReplaysForMoreGold()
	{
		string output;
		using (new ServerRun("GAME_SERVER_TIME=2026-12-14 12:30:00"))
		{
			output = PlayerRun.Run("intro", "wait 1\nwait 5\nshow\nclick imgChiled/btnClick\nshow\nclick btnStart\nwait 3\nscene\n"
				+ EVENT_STAGE + EVENT_STAGE + "show\nclick btnRePlay\nwait 3\n" + EVENT_STAGE + EVENT_STAGE + "show\n"
				+ "click " + RESULT + "btnMain\nwait 1\nshow\n", () => PlayerPrefs.SetInt("tutorial", 2));
		}
		string[][] shows = Shows(output);

		Assert.Contains(MARKER, shows[0]);
		Assert.Contains(GOLD + "\"30\"", shows[0]);
		Assert.Contains("Canvas/UIMainDlg/eventPopUpDlg/textStage \"Stage 1\"", shows[1]);
		Assert.Contains("scene: play", output);
		// The group's second stage ends it: its reward, 10 gold; a replay costs 5, the next 10.
		Assert.Contains(RESULT + "success0", shows[2]);
		Assert.Contains(RESULT + "textRewardGold \"10\"", shows[2]);
		Assert.Contains(RESULT + "textNeedRePlayGold \"5\"", shows[2]);
		Assert.Contains(RESULT + "textRewardGold \"10\"", shows[3]);
		Assert.Contains(RESULT + "textNeedRePlayGold \"10\"", shows[3]);
		Assert.Contains(GOLD + "\"45\"", shows[4]);
		Assert.DoesNotContain(MARKER, shows[4]);
	}

	[Fact]
	public void Tutorial_FirstStartLeadsThroughThePagesToTheLobby_GiftOnce_LaterStartsSkipIt()
	{
		string dir = PlayerRun.NewPrefsDir();
		string first = PlayerRun.Run("intro", "wait 6\nshow\n" + PAGE + "2/btnNext\nwait 3\nshow\ntap st_1a\nwait 1\n" + PAGE
			+ "4/btnNext\ntap st_1b\nwait 1\nshow\n" + PAGE + "6/btnNext\nwait 4\nshow\nclick skillSlotList2/btnClick\n"
			+ PAGE + "7/btnNext\n" + PAGE + "8/btnNext\ntap st_1c\nwait 1\n" + PAGE + "10/btnNext\n" + PAGE
			+ "11/btnNext\nwait 1\nclick btnMenu\nwait 1\nscene\nshow\n", null, dir);
		// Later: the lobby at once; the tutorial replayed from the options gives no second gift.
		string second = PlayerRun.Run("intro", "wait 6\nscene\nclick btnOption\nclick btnTutorial\nclick btnOk\nwait 2\n"
			+ PAGE + "2/btnNext\nwait 3\ntap st_1a\nwait 1\n" + PAGE + "4/btnNext\ntap st_1b\nwait 1\nshow\n", null, dir);
		string[][] shows = Shows(first);

		Assert.Contains(TEXT + "2/textDest \"Welcome! Let's find the hidden friends.\"", shows[0]);
		Assert.Contains(shows[1], l => l.EndsWith("st_1a/ani/Bip001/tuto_toucfx_01(Clone)"));
		Assert.Contains(TEXT + "6/textDest \"Use a skill when you are stuck.\"", shows[2]);
		Assert.Contains("Canvas/UIPlayDlg/skillSlotDlg/skillSlotList2/textCount \"1\"", shows[2]);
		Assert.Contains("Canvas/UIPlayDlg/iceAction1", shows[3]);
		Assert.Contains("scene: main", first);
		Assert.DoesNotContain(shows[4], l => l.Contains("UITutorialPopup"));
		Assert.Contains("scene: main", second.Split("> click btnOption")[0]);
		string[] again = Shows(second)[0];
		Assert.Contains(TEXT + "6/textDest \"Use a skill when you are stuck.\"", again);
		Assert.Contains("Canvas/UIPlayDlg/skillSlotDlg/skillSlotList2/textCount \"0\"", again);
		Assert.Contains("Canvas/UIPlayDlg/skillSlotDlg/skillSlotList0/textCount \"1\"", again);
	}

	// Reached before progress 2, the lobby shows the MENU pages; the last one closes the popup.
	[Fact]
	public void Tutorial_LobbyBeforeProgressTwo_ShowsTheMenuPages()
	{
		string[][] shows = Shows(PlayerRun.Run("main", "wait 1\nshow\nclick " + POPUP + "chapterList0/btnNext\nshow\nclick "
			+ POPUP + "chapterList1/btnNext\nwait 1\nshow\n"));

		Assert.Contains(POPUP + "chapterList0/textDest \"Welcome! Let's find the hidden friends.\"", shows[0]);
		Assert.Contains(POPUP + "chapterList1/textDest \"Tap Play to start.\"", shows[1]);
		Assert.DoesNotContain(shows[2], l => l.Contains("UITutorialPopup"));
	}

	// An event stage left alone runs out of time: the failed result, no reward, the replay offered.
	[Fact]
	public void Event_TimeOver_FailsWithoutReward()
	{
		string output;
		using (new ServerRun("GAME_SERVER_TIME=2026-12-14 02:10:00"))
		{
			output = PlayerRun.Run("intro", "wait 1\nwait 5\nclick imgChiled/btnClick\nclick btnStart\nwait 65\nshow\n",
				() => PlayerPrefs.SetInt("tutorial", 2));
		}
		string[] result = Shows(output)[0];

		Assert.Contains(RESULT + "failed0", result);
		Assert.DoesNotContain(RESULT + "success0", result);
		Assert.DoesNotContain(RESULT + "imgRewardGold", result);
		Assert.Contains(RESULT + "btnRePlay", result);
	}

	// The lobby's event marker by the server's clock and the window claimed on 14 December at 12:30.
	[Theory]
	[InlineData("2026-12-14 11:59:00", 0, false)]
	[InlineData("2026-12-14 12:00:00", 0, true)]
	[InlineData("2026-12-14 14:59:00", 0, true)]
	[InlineData("2026-12-14 15:00:00", 0, false)]
	[InlineData("2026-12-14 18:30:00", 0, true)]
	[InlineData("2026-12-14 02:00:00", 0, true)]
	[InlineData("2026-12-14 04:00:00", 0, false)]
	[InlineData("2026-12-14 13:00:00", 1, false)]
	[InlineData("2026-12-14 19:00:00", 1, true)]
	[InlineData("2026-12-15 13:00:00", 1, true)]
	public void Marker_ShowsInTheWindows_UnlessThatWindowWasClaimedToday(string _now, int _claimed, bool _shows)
	{
		string output;
		using (new ServerRun("GAME_SERVER_TIME=" + _now))
		{
			output = PlayerRun.Run("intro", "wait 1\nwait 5\nshow\n", () =>
			{
				PlayerPrefs.SetInt("tutorial", 2);
				PlayerPrefs.SetString("gameData", "{\"event_check_index\":" + _claimed + ",\"event_check_time\":"
					+ new DateTime(2026, 12, 14, 12, 30, 0).Ticks + "}");
			});
		}

		Assert.Equal(_shows, Shows(output)[0].Contains(MARKER));
	}

	// The room shows its pages until the last one writes progress 3; a later visit shows none.
	[Fact]
	public void RoomTutorial_PagesShowInTheRoom_TheEndWritesProgressThree()
	{
		string dir = PlayerRun.NewPrefsDir();
		const string ROOM_POPUP = "Canvas/UIRoomDlg/UITutorialPopup(Clone)";
		string[][] shows = Shows(PlayerRun.Run("room", "show\nclick " + ROOM_POPUP + "/chapterList12/btnNext\nclick "
			+ ROOM_POPUP + "/chapterList13/btnNext\nwait 1\nshow\n", () => PlayerPrefs.SetInt("tutorial", 2), dir));
		string[] again = Shows(PlayerRun.Run("room", "show\n", null, dir))[0];

		Assert.Contains(ROOM_POPUP + "/chapterList12", shows[0]);
		Assert.DoesNotContain(ROOM_POPUP, shows[1]);
		Assert.DoesNotContain(ROOM_POPUP, again);
	}
}
