/*
 * Plays the intro and master tool scenes through the player against a server started by ServerRun,
 * then checks message boxes and gold in the `show` dumps. Options prefixes the sign-in wait, the 5
 * s to the lobby and opening the options; Tool runs the master tool; Box, Shows and Gold build and
 * read the expected lines. Each test keeps its ServerRun in a using block, and its settings choose
 * the coupon, version or admin credentials that test expects. RunUntil keeps one player waiting on
 * input so a second run can happen in the middle of its script.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Text;
using UnityEngine;
using Xunit;

/// <summary>
/// The cloud account, mail, bug report, coupon and the master tool, played through the player
/// against the server stand-in on 127.0.0.1.
/// </summary>
public class ServerTests
{
	const string BOX = "Canvas/UIMsgBoxMgr/UIMsgBox(Clone)";
	/// <summary>
	/// Clicks the box's OK button before the script goes on.
	/// </summary>
	const string OK = "click " + BOX + "/btnOk\n";
	const string GOLD = "Canvas/UIMainDlg/gold/textGold ";
	const string MAIL_ROW = "attachParent/listAttackParent/UIPostSlot(Clone)";
	const string BUG_ROW = "Canvas/UIMasterTool/uiBugList/attachParent/listAttackParent/UIBugSlot(Clone)";
	/// <summary>
	/// The box line expected when the id or pass is rejected.
	/// </summary>
	const string WRONG_PASS = BOX + "/textMsg \"아이디 또는 패스워드가 틀립니다.\"";

	static void TutorialDone()
	{
		PlayerPrefs.SetInt("tutorial", 2);
	}

	// The intro with the tutorial done, signed in (the first wait lets the requests finish), the lobby
	// after 5 s, then the options.
	static string Options(string _commands, string _prefsDir = null)
	{
		// Plays the tutorial-done intro into the options screen, then _commands, with the prefs
		// directory passed through.
		return PlayerRun.Run("intro", "wait 1\nwait 5\nclick btnOption\nwait 1\n" + _commands, TutorialDone, _prefsDir);
	}

	static string Tool(string _commands, string _prefsDir = null)
	{
		return PlayerRun.Run("mastertool", _commands, null, _prefsDir);
	}

	static string Box(string _text)
	{
		return BOX + "/textMsg \"" + _text + "\"";
	}

	// The screens printed by each `show`, in order.
	static string[][] Shows(string _output)
	{
		return _output.Replace("\r", "").Split("> show\n").Skip(1).Select(s => s.Split("\n> ")[0].Split('\n')).ToArray();
	}

	static string Gold(string[] _screen)
	{
		// The value keeps its quotes and any commas; callers Trim('"') and drop ",", so
		// "\"1,200\"" parses as 1200.
		return _screen.First(l => l.StartsWith(GOLD)).Substring(GOLD.Length);
	}

	[Fact]
	public void Cloud_SaveThenAChangeThenLoad_BringsTheSavedGoldBack()
	{
		using (new ServerRun("GAME_SERVER_COUPON=SPRING", "GAME_SERVER_COUPON_REWARD=300"))
		{
			// Save, redeem the coupon to change gold, then load; one show after each.
			string[][] shows = Shows(Options("click btnSaveData\n" + OK + "wait 1\nshow\n" + OK
				+ "click btnCoupon\ntype inputCoupon SPRING\nclick couponDlg/btnOk\nwait 1\nshow\n" + OK + "click couponDlg/btnClose\n"
				+ "click btnLoadData\n" + OK + "wait 1\nshow\n"));

			Assert.Contains(Box("Your data is saved."), shows[0]);
			// The coupon must have moved gold between save and load.
			Assert.NotEqual(Gold(shows[0]), Gold(shows[1]));
			Assert.Contains(Box("Your data is loaded."), shows[2]);
			Assert.Equal(Gold(shows[0]), Gold(shows[2]));
		}
	}

	// Signed in, a shop item levelled to its top level sends the data to the cloud, not before.
	[Fact]
	public void Cloud_AShopItemAtItsTopLevel_IsSaved()
	{
		using (new ServerRun())
		{
			// Opens item1 and levels it once (not yet top), shows, then levels it to the top and
			// shows.
			string[][] shows = Shows(PlayerRun.Run("intro", "wait 1\nwait 5\nclick btnEnter\nwait 1\nclick btnShop\nclick btnMushroom\n"
				+ "click item1/btnBuy_open\nclick item1/btnBuy_lv\nwait 1\nshow\nclick item1/btnBuy_lv\nwait 1\nshow\n", () =>
				{
					PlayerPrefs.SetInt("tutorial", 3);
					PlayerPrefs.SetString("gameData", "{\"gold\":1000,\"seed\":1000}");
				}));

			Assert.DoesNotContain(Box("Your data is saved."), shows[0]);
			Assert.Contains(Box("Your data is saved."), shows[1]);
		}
	}

	[Fact]
	public void Cloud_NewerServerVersion_OpensTheVersionBox_TheSameOneDoesNot()
	{
		// The test expects 1.0 to be the player's own version and 1.0.1 a newer one.
		string box = Box("A new version is out. Go to the store?");
		using (new ServerRun("GAME_SERVER_VERSION=1.0.1"))
			Assert.Contains(box, Shows(Options("show\n"))[0]);
		using (new ServerRun("GAME_SERVER_VERSION=1.0"))
			Assert.DoesNotContain(box, Shows(Options("show\n"))[0]);
	}

	[Fact]
	public void Mail_ToolAddsGold_ThePlayerClaimsItOnce_AMailTakenElsewhereIsRefused()
	{
		using (new ServerRun())
		{
			string add = "type id admin\ntype game_id player-1\ntype reward_type 2\ntype reward_amount 500\ntype textDest Gift\n";
			// The first create uses a wrong pass and is refused; the second, with pass admin,
			// succeeds.
			string[][] tool = Shows(Tool(add + "type pass wrong\nclick btnCreate\nwait 1\nshow\n" + OK + "type pass admin\nclick btnCreate\nwait 1\nshow\n"));
			Assert.Contains(WRONG_PASS, tool[0]);
			Assert.Contains(Box("성공적으로 추가했습니다."), tool[1]);

			// Device A lists the mail; device B (the same player) claims it; then A claims it.
			string prefsA = PlayerRun.NewPrefsDir();
			// Device A stops once the mail's reward button is printed; device B, on fresh prefs,
			// then claims the mail; A then tries to claim it too.
			string a = RunUntil(prefsA, "wait 1\nwait 5\nclick btnOption\nwait 1\nclick btnPost\nwait 1\nshow\n", MAIL_ROW + "/btnReward",
				() =>
				{
					string[][] b = Shows(Options("show\nclick btnPost\nwait 1\nshow\nclick btnReward\nwait 1\nshow\n"));
					Assert.Contains("Canvas/UIMainDlg/alarmPost", b[0]);
					Assert.Contains("Canvas/UIMainDlg/postDlg/postList/" + MAIL_ROW + "/textRewardCount \"500\"", b[1]);
					Assert.Contains(Box("You got 500 gold."), b[2]);
					// B's gold after claiming is exactly 500 above the value it showed before.
					Assert.Equal(long.Parse(Gold(b[1]).Trim('"').Replace(",", "")) + 500, long.Parse(Gold(b[2]).Trim('"').Replace(",", "")));
					Assert.DoesNotContain(b[2], l => l.Contains(MAIL_ROW));
				},
				"click btnReward\nwait 1\nshow\n");
			string[] last = Shows(a).Last();
			Assert.Contains(Box("This request could not be done."), last);
			// A's refused claim leaves its gold as first shown.
			Assert.Equal(Gold(Shows(a)[0]), Gold(last));
		}
	}

	// Plays _first, and once the player printed _until runs _between, then plays _rest.
	static string RunUntil(string _prefsDir, string _first, string _until, Action _between, string _rest)
	{
		// The interactive process below takes no setup, so a quick run that quits first writes the
		// tutorial prefs into the same directory.
		PlayerRun.Run("intro", "quit\n", TutorialDone, _prefsDir);
		ProcessStartInfo info = new ProcessStartInfo("dotnet", "Player.dll intro")
		{
			WorkingDirectory = AppContext.BaseDirectory,
			UseShellExecute = false,
			RedirectStandardInput = true,
			RedirectStandardOutput = true,
		};
		info.Environment["GAME_PREFS_DIR"] = _prefsDir;
		using (Process process = Process.Start(info))
		{
			StringBuilder output = new StringBuilder();
			// stdin stays open, so the player waits for more commands after _first.
			process.StandardInput.Write(_first);
			process.StandardInput.Flush();
			string line;
			// Reads until a line contains _until; that line, or an empty one if output ended, is
			// appended after the loop.
			while (null != (line = process.StandardOutput.ReadLine()) && !line.Contains(_until))
				output.Append(line).Append('\n');
			output.Append(line).Append('\n');
			// Runs while the player is still waiting on stdin.
			_between();
			process.StandardInput.Write(_rest);
			// Closing stdin ends the script, so ReadToEnd returns once the player exits.
			process.StandardInput.Close();
			output.Append(process.StandardOutput.ReadToEnd());
			process.WaitForExit();
			return output.ToString();
		}
	}

	[Fact]
	public void BugReport_SentFromTheGame_IsListedInTheTool_AndGoesWhenDeleted()
	{
		using (new ServerRun())
		{
			// A send with no fields is refused; one with a type, text and email goes through.
			string[][] game = Shows(Options("click btnBugSend\nclick btnSend\nwait 1\nshow\n" + OK
				+ "click btnBugSend\ntoggle toggleType2 on\ntype inputDest The ring does not turn\ntype inputEmail me@example.com\nclick btnSend\nwait 1\nshow\n"));
			Assert.Contains(Box("This request could not be done."), game[0]);
			Assert.Contains(Box("Thank you for your report."), game[1]);

			// The id and pass saved in the first run are used by the second.
			string prefs = PlayerRun.NewPrefsDir();
			// The id and pass saved with btnSave stay in this prefs directory for the second run.
			string[][] tool = Shows(Tool("type id admin\ntype pass admin\nclick btnSave\nclick btnBugList\nwait 1\nshow\n", prefs));
			// Split(' ', 2) keeps the whole quoted value, spaces included, so the text field
			// compares as a single string.
			Assert.Equal(new[] { "\"2\"", "\"player-1\"", "\"me@example.com\"", "\"The ring does not turn\"" },
				new[] { "textType", "textUUID", "textEmail", "textDest" }.Select(f => tool[0].Single(l => l.StartsWith(BUG_ROW + "/" + f + " ")).Split(' ', 2)[1]));

			tool = Shows(Tool("click btnBugList\nwait 1\nclick btnDelete\nwait 1\nshow\n" + OK + "click btnBugList\nwait 1\nshow\n", prefs));
			Assert.Contains(Box("성공적으로 삭제했습니다."), tool[0]);
			Assert.DoesNotContain(tool[1], l => l.StartsWith(BUG_ROW));
		}
	}

	[Fact]
	public void Coupon_TheServersCodeAddsItsGoldOnce_AnotherCodeFails()
	{
		using (new ServerRun("GAME_SERVER_COUPON=SPRING", "GAME_SERVER_COUPON_REWARD=300"))
		{
			// A wrong code fails, the server's code pays 300, and redeeming it again fails; the
			// first and last gold differ by exactly 300.
			string[][] shows = Shows(Options("click btnCoupon\ntype inputCoupon WINTER\nclick couponDlg/btnOk\nwait 1\nshow\n" + OK
				+ "type inputCoupon SPRING\nclick couponDlg/btnOk\nwait 1\nshow\n" + OK + "click couponDlg/btnOk\nwait 1\nshow\n"));

			Assert.Contains(Box("COUPON FAILED"), shows[0]);
			Assert.Contains(Box("You got 300 gold."), shows[1]);
			Assert.Contains(Box("COUPON FAILED"), shows[2]);
			Assert.Equal(long.Parse(Gold(shows[0]).Trim('"').Replace(",", "")) + 300, long.Parse(Gold(shows[2]).Trim('"').Replace(",", "")));
		}
	}

	[Fact]
	public void MasterTool_ClearsAllMailAndBugReports_AndListsMailOnlyWithItsPass()
	{
		using (new ServerRun("GAME_SERVER_ADMIN_ID=boss", "GAME_SERVER_ADMIN_PASS=secret"))
		{
			// Leaves a bug report with no show, for the tool to list.
			Options("click btnBugSend\ntype inputDest Crash\nclick btnSend\nwait 1\n");
			string login = "type id boss\ntype pass secret\ntype game_id player-1\n";
			// Creates a mail, lists mail and reports, clears both, lists again, then lists with
			// the default pass.
			string[][] tool = Shows(Tool(login + "type textDest Hello\nclick btnCreate\nwait 1\n" + OK
				+ "click btnPostList\nwait 1\nclick btnBugList\nwait 1\nshow\n"
				+ "click btnPostClear\nwait 1\n" + OK + "click btnProblemClear\nwait 1\n" + OK + "click btnPostList\nwait 1\nclick btnBugList\nwait 1\nshow\n"
				+ "type pass admin\nclick btnPostList\nwait 1\nshow\n"));

			Assert.Contains("Canvas/UIMasterTool/post/" + MAIL_ROW + "/textDest \"Hello\"", tool[0]);
			Assert.Contains(BUG_ROW + "/textDest \"Crash\"", tool[0]);
			Assert.DoesNotContain(tool[1], l => l.Contains("UIPostSlot(Clone)") || l.StartsWith(BUG_ROW));
			// With the admin pass set to secret, the pass admin is refused.
			Assert.Contains(WRONG_PASS, tool[2]);
		}
	}
}
