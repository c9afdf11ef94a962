using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The event stages and the tutorial, played through the player as a user does, then their rules.
/// </summary>
public class EventTutorialTests
{
	const string POPUP = "Canvas/UIMainDlg/UITutorialPopup(Clone)/";

	static void Click(string _path)
	{
		Host.Find(_path).GetComponent<Button>().onClick.Invoke();
	}

	// The lobby's event marker by the server's clock and the window claimed (in-process: the clock
	// is set as the server's user info sets it).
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
		Environment.SetEnvironmentVariable("GAME_PREFS_DIR", PlayerRun.NewPrefsDir());
		PlayerPrefs.SetInt("tutorial", 2);
		GameBaseMgr.Instance.CheckLoad();
		XcSingleton<GameInfoMgr>.Instance.gameData.SetEventCheck(_claimed, new DateTime(2026, 12, 14, 12, 30, 0));
		HttpMgr.Instance.isInit = true;
		HttpMgr.Instance.SetServerTime(_now);
		try
		{
			Host.LoadScene("main");
			Host.Frame();
			Assert.Equal(_shows, Host.Find("Canvas/UIMainDlg/eventDlg/imgChiled").activeSelf);
		}
		finally
		{
			HttpMgr.Instance.isInit = false;
			XcSingleton<GameInfoMgr>.Instance.gameData.SetEventCheck(0, DateTime.MinValue);
		}
	}

	// The room part of the tutorial ends with progress 3, after which the room shows it no more.
	[Fact]
	public void RoomTutorial_EndWritesProgressThree()
	{
		Environment.SetEnvironmentVariable("GAME_PREFS_DIR", PlayerRun.NewPrefsDir());
		PlayerPrefs.SetInt("tutorial", 2);
		Host.LoadScene("main");
		Host.Frame();
		Transform canvas = Host.Find("Canvas/UIMainDlg").transform;
		Assert.Null(Host.Find(POPUP.TrimEnd('/')));

		UITutorialPopupDlg.Checking(canvas, UITutorialPopupDlg.eSTATE.ROOM);
		Click(POPUP + "chapterList12/btnNext");
		Click(POPUP + "chapterList13/btnNext");
		Host.Frame();

		Assert.Equal(3, PlayerPrefs.GetInt("tutorial", 0));
		Assert.Null(Host.Find(POPUP.TrimEnd('/')));
		UITutorialPopupDlg.Checking(canvas, UITutorialPopupDlg.eSTATE.ROOM);
		Assert.Null(Host.Find(POPUP.TrimEnd('/')));
	}
}
