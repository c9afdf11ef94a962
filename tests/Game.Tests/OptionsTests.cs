/*
 * Drives the lobby's options, missions, purchases and ads two ways: by scripting the built player
 * through PlayerRun and reading the screens it prints, and by loading the lobby in this process
 * and calling its objects directly. Lobby and Options build command scripts, and Shows cuts the
 * printed output into one array of lines per `show`. Tests that must see state survive a restart
 * run the player twice on one prefs folder. The in-process tests start from LoadLobby, which
 * points GAME_PREFS_DIR at a fresh folder, and the purchase test also serves receipts from a local
 * HTTP listener.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The options, missions, purchases and ads, played through the player as a user does; the rules
/// they rest on, in-process.
/// </summary>
public class OptionsTests
{
	/// <summary>
	/// Path prefixes of printed lobby lines; a value follows the trailing space in quotes, as in
	/// GOLD + "\"33\"".
	/// </summary>
	const string GOLD = "Canvas/UIMainDlg/gold/textGold ";
	const string SEED = "Canvas/UIMainDlg/seed/textGold ";
	const string SLOTS = "Canvas/UIMainDlg/misstionDlg/slotRoot/";
	const string BADGE = "Canvas/UIMainDlg/btnMisstion/alarmMisstion";

	// The intro with the tutorial done (prefs written on a first run only): the lobby opens after 5 s.
	static string Lobby(string _commands, string _prefsDir = null)
	{
		// A prefs file in a reused folder means an earlier run already wrote it, so the tutorial
		// setup and its save are skipped rather than run against prefs the player has already
		// written.
		bool again = null != _prefsDir && File.Exists(Path.Combine(_prefsDir, "prefs.txt"));
		return PlayerRun.Run("intro", "wait 6\n" + _commands, again ? null : () => PlayerPrefs.SetInt("tutorial", 2), _prefsDir);
	}

	static string Options(string _commands, string _prefsDir = null)
	{
		return Lobby("click btnOption\nwait 1\n" + _commands, _prefsDir);
	}

	static string[] Lines(string _output)
	{
		// Drops carriage returns first so the split on '\n' gives the same lines on every
		// platform.
		return _output.Replace("\r", "").Split('\n');
	}

	// The screens printed by each `show`, in order.
	static string[][] Shows(string _output)
	{
		// Each chunk after an echoed "> show" is cut at the next echoed command and split into
		// lines; Skip(1) drops what came before the first show. For "x\n> show\nA\nB\n> click c\n"
		// the result is [["A","B"]].
		return _output.Replace("\r", "").Split("> show\n").Skip(1).Select(s => s.Split("\n> ")[0].Split('\n')).ToArray();
	}

	// The lobby in-process, on fresh prefs, with the store and ads started as the intro does.
	static void LoadLobby()
	{
		// Fresh prefs come first so the tutorial flag and the loaded game data start from an empty
		// folder; tables and game info load before the store and ads start, and all of these
		// before the main scene is loaded and given a frame to start.
		Environment.SetEnvironmentVariable("GAME_PREFS_DIR", PlayerRun.NewPrefsDir());
		PlayerPrefs.SetInt("tutorial", 2);
		XcSingleton<TableMgr>.Instance.CheckLoad();
		XcSingleton<GameInfoMgr>.Instance.Load();
		AdMgr.Instance.Init();
		InappMgr.Instance.InitializePurchasing();
		Host.LoadScene("main");
		Host.Frame();
	}

	static void Click(string _path)
	{
		// Calls the button's handlers directly, then runs a frame so anything they scheduled has
		// applied before the test reads state.
		Host.Find(_path).GetComponent<Button>().onClick.Invoke();
		Host.Frame();
	}

	[Fact]
	public void Options_MusicGraphicAndBatteryToggles_AreKeptAcrossARestart()
	{
		// One folder shared by both runs: the second run only sees what the first one saved.
		string dir = PlayerRun.NewPrefsDir();
		Options("toggle toggleBgm off\ntoggle toggleGraphic off\ntoggle toggleBattery on\n", dir);
		string[] again = Shows(Options("show\n", dir))[0];

		Assert.Contains("Canvas/UIMainDlg/optionDlg/toggleBgm [off]", again);
		Assert.Contains("Canvas/UIMainDlg/optionDlg/toggleGraphic [off]", again);
		Assert.Contains("Canvas/UIMainDlg/optionDlg/toggleBattery [on]", again);
	}

	// Battery saving caps the frame rate at 35, else 60.
	[Fact]
	public void Options_BatteryToggle_SetsTheFrameRate()
	{
		LoadLobby();
		Click("btnOption");
		Toggle battery = Host.Find("toggleBattery").GetComponent<Toggle>();

		// Setting isOn raises the toggle's change event at once, so the frame rate and the pref
		// can be read with no frame in between; the default of 1 in GetInt shows the 0 was
		// actually written.
		battery.isOn = true;
		Assert.Equal(35, Application.targetFrameRate);
		Assert.Equal(0, PlayerPrefs.GetInt("battery", 1));
		battery.isOn = false;
		Assert.Equal(60, Application.targetFrameRate);
	}

	[Fact]
	public void Touch_SavedStepComesBackOnReopening()
	{
		string dir = PlayerRun.NewPrefsDir();
		string touch = "click btnMoveTouch\n";
		// Last() takes the show after the dialog was closed and reopened, so the reopened dialog
		// is checked in the same run and the second run checks the saved copy.
		string[] first = Shows(Options(touch + "show\ntoggle toggleMoveList4 on\ntoggle toggleRotList0 on\nclick touchMoveDlg/btnClose\n" + touch + "show\n", dir)).Last();
		string[] again = Shows(Options(touch + "show\n", dir))[0];

		foreach (string[] screen in new[] { first, again })
		{
			Assert.Contains("Canvas/UIMainDlg/touchMoveDlg/toggleMoveList4 [on]", screen);
			// Checking that MoveList2 is off confirms that picking step 4 left the other move step
			// unselected.
			Assert.Contains("Canvas/UIMainDlg/touchMoveDlg/toggleMoveList2 [off]", screen);
			Assert.Contains("Canvas/UIMainDlg/touchMoveDlg/toggleRotList0 [on]", screen);
		}
	}

	[Fact]
	public void Language_PickedInTheOptions_ChangesTheLobbyTexts_AndIsKept()
	{
		string dir = PlayerRun.NewPrefsDir();
		// The first screen is read in the same run after the options close; the second comes from
		// a new run on the same folder, so the language must have been saved.
		string[] first = Shows(Options("click btnLanguage\nclick btnLanguageList1\nclick optionDlg/btnClose\nwait 1\nshow\n", dir))[0];
		string[] again = Shows(Lobby("show\n", dir))[0];

		foreach (string[] screen in new[] { first, again })
		{
			Assert.Contains("Canvas/UIMainDlg/btnPlay/label \"플레이\"", screen);
			Assert.Contains("Canvas/UIMainDlg/btnMisstion/label \"미션\"", screen);
		}
	}

	// Review, facebook and twitter complete their missions; each reward (30 seeds) comes once.
	[Fact]
	public void Links_OpenTheirPages_AndCompleteTheirMissions_WhoseRewardsAreReceivedOnce()
	{
		string dir = PlayerRun.NewPrefsDir();
		// Clicks every receive button of the first four slots; the script sends this twice to
		// check that a second round adds nothing.
		string receive = "click slot1/btnReceive\nclick slot2/btnReceive\nclick slot3/btnReceive\nclick slot4/btnReceive\n";
		string output = Options("click optionDlg/btnReview\nclick btnFacebook\nclick btnTwitter\nclick btnMiteTia\nclick btnSoundPermission\n"
			+ "click optionDlg/btnClose\nwait 1\nclick btnMisstion\nwait 1\nshow\n" + receive + "show\n" + receive + "show\n", dir);
		string[][] shows = Shows(output);
		string[] again = Shows(Lobby("click btnMisstion\nwait 1\nshow\n", dir))[0];

		// The player prints "OpenURL: " with each page it would open, so every link button is
		// checked against its URL in Define.
		foreach (string page in new[] { Define.review_url, Define.facebook_url, Define.twitter_url, Define.mitetia_url, Define.soundpermission_url })
			Assert.Contains("OpenURL: " + page, Lines(output));
		Assert.Contains(BADGE, shows[0]);
		Assert.Contains(SLOTS + "slot2/textCount \"1/1\"", shows[0]);
		Assert.Contains(SLOTS + "slot2/btnReceive", shows[0]);
		// Slot 5 counts 0 of 2 and has no receive button, so the badge and buttons belong only to
		// complete missions.
		Assert.Contains(SLOTS + "slot5/textCount \"0/2\"", shows[0]);
		Assert.DoesNotContain(SLOTS + "slot5/btnReceive", shows[0]);
		foreach (string[] screen in new[] { shows[1], shows[2], again })
		{
			// The same totals after the second receive round and after a restart show each reward
			// was added once and saved.
			Assert.Contains(SEED + "\"140\"", screen);
			Assert.Contains(GOLD + "\"33\"", screen);
			Assert.Contains(SLOTS + "slot2/imgComplete", screen);
			Assert.DoesNotContain(SLOTS + "slot2/btnReceive", screen);
			Assert.DoesNotContain(BADGE, screen);
		}
	}

	[Fact]
	public void Tutorial_AsksFirst_ThenReplaysTheTutorial()
	{
		// Cancel must leave the main scene; OK must move to play. Each `scene` command prints
		// "scene: NAME", so only those two lines remain after filtering.
		string output = Options("click btnTutorial\nclick btnCancel\nwait 1\nscene\nclick btnTutorial\nclick btnOk\nwait 1\nscene\n");

		Assert.Equal(new[] { "scene: main", "scene: play" }, Lines(output).Where(l => l.StartsWith("scene: ")));
	}

	[Fact]
	public void AchievementsRankAndRestore_AskTheirServices()
	{
		// Each service here is a fake that prints one line for the call it got, so these lines
		// show which service each button asked.
		string[] lines = Lines(Options("click btnAchievement\nclick btnRank\nclick btnInappReset\n"));

		Assert.Contains("GooglePlay: achievements of player-1", lines);
		Assert.Contains("GooglePlay: leaderboard leaderboard_0", lines);
		Assert.Contains("Store: restore, 0 owned", lines);
	}

	[Fact]
	public void BarUp_MovesTheAdBarUp()
	{
		LoadLobby();
		// The ad bar starts at y 0; the bar-up dialog's toggle must move it to 100 and store the
		// choice under "bar".
		RectTransform bar = Host.Find("Canvas/UIMainDlg/ads").GetComponent<RectTransform>();
		Assert.Equal(0f, bar.anchoredPosition.y);

		Click("btnOption");
		Click("btnBarUp");
		Host.Find("toggleBarUp").GetComponent<Toggle>().isOn = true;
		Host.Frame();

		Assert.Equal(100f, bar.anchoredPosition.y);
		Assert.True(ObscuredPrefs.GetBool("bar", false));
	}

	// The lobby's button and the bar-up dialog's UIAdDelete: the store declines, nothing changes.
	[Fact]
	public void AdRemoval_IsRefused_AndTheBannerStays()
	{
		// Two purchase attempts: the bar-up dialog's delete button and, after both dialogs close,
		// the lobby's. Both are declined, so the store line appears twice, the banner is never
		// hidden and the lobby button stays.
		string output = Options("click btnBarUp\nclick btnAdDel\nclick barUpDlg/btnClose\nclick optionDlg/btnClose\nwait 1\nclick btnAdDelete\nwait 1\nshow\n");

		Assert.Equal(2, Lines(output).Count(l => l == "Store: ad_delete $1.99 unpaid, payment declined"));
		Assert.Contains("Ads: banner shown", Lines(output));
		Assert.DoesNotContain("Ads: banner hidden", Lines(output));
		Assert.Contains("Canvas/UIMainDlg/btnAdDelete", Shows(output)[0]);
	}

	// Only a purchase the test paid for is granted: gold of its tier, the event item, ad removal;
	// each receipt goes to the server.
	[Fact]
	public void PaidProducts_AreGranted_AndTheirReceiptsSent()
	{
		// Binding to port 0 lets the system choose a free port, which is read back and released so
		// the HttpListener can listen on it.
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		List<string> received = new List<string>();
		HttpListener server = new HttpListener();
		server.Prefixes.Add("http://127.0.0.1:" + port + "/");
		server.Start();
		server.BeginGetContext(Answer, null);
		// Records each request's path and body, replies with an empty JSON object and waits for
		// the next request.
		void Answer(IAsyncResult _result)
		{
			HttpListenerContext context;
			// EndGetContext throws once server.Close has run, which ends the chain of
			// BeginGetContext calls.
			try { context = server.EndGetContext(_result); } catch (Exception) { return; }
			// The callback runs on a pool thread while the test reads the list, so both sides lock
			// it.
			lock (received)
				received.Add(context.Request.Url.AbsolutePath + " " + new StreamReader(context.Request.InputStream).ReadToEnd());
			context.Response.Close(new byte[] { (byte)'{', (byte)'}' }, false);
			server.BeginGetContext(Answer, null);
		}

		StringWriter log = new StringWriter();
		TextWriter console = Console.Out;
		try
		{
			// GAME_SERVER_URL is set first, then the existing HttpMgr is destroyed and a frame
			// run, so the test relies on the next HttpMgr.Instance being a new object that reads
			// the local server's address.
			Environment.SetEnvironmentVariable("GAME_SERVER_URL", "http://127.0.0.1:" + port);
			GameObject.Destroy(HttpMgr.Instance.gameObject);
			Host.Frame();
			LoadLobby();
			// Console output is captured only after the lobby has loaded, so the log holds what
			// the purchases print.
			Console.SetOut(log);
			GameDataManagement gameData = XcSingleton<GameInfoMgr>.Instance.gameData;
			long gold = gameData.getGold;

			// Not marked paid yet, so FakeStore must refuse and the gold must not change.
			InappMgr.Instance.BuyProductID(InappMgr.Instance.getGold_2);
			Host.Wait(0.1f);
			Assert.Equal(gold, gameData.getGold);

			FakeStore.MarkPaid(InappMgr.Instance.getGold_2);
			InappMgr.Instance.BuyProductID(InappMgr.Instance.getGold_2);
			Host.Wait(0.1f);
			FakeStore.MarkPaid(InappMgr.Instance.getEvent_1);
			InappMgr.Instance.BuyProductID(InappMgr.Instance.getEvent_1);
			Host.Wait(0.1f);
			FakeStore.MarkPaid(InappMgr.Instance.getAddDelete);
			// Ad removal goes through the lobby button, so the button's own path to the store is
			// covered.
			Click("btnAdDelete");
			Host.Wait(0.1f);

			// The gold_2 grant is expected to equal Define.GetRewardGold(1); the event product
			// appears as bought shop item 21.
			Assert.Equal(gold + Define.GetRewardGold(1), gameData.getGold);
			Assert.NotNull(XcSingleton<GameInfoMgr>.Instance.shopData.GetBuyData(21));
			Assert.Contains("Ads: banner hidden", Lines(log.ToString()));
			Assert.False(Host.Find("btnAdDelete").activeSelf);
			Assert.Contains("\"gold\":" + (gold + Define.GetRewardGold(1)), PlayerPrefs.GetString("gameData", ""));
			lock (received)
			{
				// Exactly three receipts: the refused first attempt must not reach the server. The
				// body is form-encoded, so it is URL-decoded before the Receipt JSON is searched.
				Assert.Equal(3, received.Count);
				Assert.Contains(received, r => r.StartsWith("/inapp/add ") && r.Contains("ProductName=gold_2") && WebUtility.UrlDecode(r).Contains("Receipt={\"Store\""));
				Assert.Contains(received, r => r.Contains("ProductName=event_1"));
				Assert.Contains(received, r => r.Contains("ProductName=ad_delete"));
			}
		}
		finally
		{
			// Restores the console, refunds ad removal so later tests start with it unbought, and
			// clears the URL and the HttpMgr again before the listener closes, so later code does
			// not post to a closed server.
			Console.SetOut(console);
			FakeStore.Refund(InappMgr.Instance.getAddDelete);
			Environment.SetEnvironmentVariable("GAME_SERVER_URL", null);
			GameObject.Destroy(HttpMgr.Instance.gameObject);
			Host.Frame();
			server.Close();
		}
	}

	[Fact]
	public void FreeGold_AdAddsItsGold_WhichIsKept()
	{
		string dir = PlayerRun.NewPrefsDir();
		// The free-gold button opens the ad dialog; its show button plays a rewarded video, after
		// which the dialog must be gone and the new gold saved for the next run.
		string output = Lobby("click freeGold/btnClick\nshow\nclick btnShow\nshow\n", dir);
		string[][] shows = Shows(output);
		string[] again = Shows(Lobby("show\n", dir))[0];

		Assert.Contains("UIShowAdDlg(Clone)/btnShow", shows[0]);
		Assert.Contains("Ads: rewardedVideo Finished", Lines(output));
		Assert.DoesNotContain("UIShowAdDlg(Clone)", shows[1]);
		Assert.Contains(GOLD + "\"33\"", shows[1]);
		Assert.Contains(GOLD + "\"33\"", again);
	}

	// Owned mushrooms and their levels count toward their missions, characters toward theirs; the
	// badge shows while a complete mission's reward waits; the daily one comes back once a day.
	[Fact]
	public void Missions_CountTheShop_TheBadgeWaitsForRewards_TheDailyOneComesOnceADay()
	{
		LoadLobby();
		MisstionDataManagement missions = XcSingleton<GameInfoMgr>.Instance.misstionData;
		ShopDataManagement shop = XcSingleton<GameInfoMgr>.Instance.shopData;
		Assert.False(missions.IsCompleteMisstion());

		// Items 1 and 2 count toward mission 5 and their levels toward mission 6; item 11 counts
		// toward mission 7. InitCheckMisstion recounts from the shop, giving 2 owned and 4 levels
		// (item 1 at level 3 plus 1 for item 2).
		shop.AddBuyData(1);
		shop.AddBuyData(2);
		shop.AddBuyData(11);
		shop.GetBuyData(1).level = 3;
		missions.InitCheckMisstion();
		Assert.Equal(2, missions.GetSaveData(5).value);
		Assert.Equal(4, missions.GetSaveData(6).value);
		Assert.Equal(1, missions.GetSaveData(7).value);
		Assert.True(missions.GetSaveData(5).IsComplete());
		Assert.False(missions.GetSaveData(6).IsComplete());
		Assert.True(missions.IsCompleteMisstion());

		// Once mission 5's reward is taken no complete mission waits; CheckDayReward then
		// completes the daily mission 1 and the badge returns.
		missions.GetSaveData(5).isReceive = true;
		Assert.False(missions.IsCompleteMisstion());
		missions.CheckDayReward();
		Assert.True(missions.IsCompleteMisstion());
		missions.GetSaveData(1).isReceive = true;
		// A second check on the same day leaves the received daily mission as it is.
		missions.CheckDayReward();
		Assert.False(missions.IsCompleteMisstion());

		Dictionary<string, object> data = missions.GetData();
		// Rewinding the saved day by one, in the same "yyyy-MM-dd" form, makes the next check
		// treat it as a new day: mission 1 is complete again and not received.
		data["dayTime"] = DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd");
		missions.SetData(data);
		missions.CheckDayReward();
		Assert.False(missions.GetSaveData(1).isReceive);
		Assert.True(missions.GetSaveData(1).IsComplete());
	}
}
