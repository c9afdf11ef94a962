/*
 * Plays the room scene through the out-of-process player from scripted commands and checks the
 * hierarchy lines each `show` prints. Two tests instead load the scene in-process through Host and
 * the singletons, to read positions, scale and component state. Collected writes the prefs a test
 * starts from, Shows cuts the player's output into one line array per `show`, and Seed reads the
 * seed counter out of one of them. Tests that revisit the room pass the same NewPrefsDir directory
 * to both runs, so the second run starts from what the first left.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The room: its models and characters, the black seed, the random box, the shop and the book, played
/// through the player as a user does; the shop's rules in-process.
/// </summary>
public class RoomTests
{
	/// <summary>
	/// Row path prefix without the item number; appending "1" gives the row of item1.
	/// </summary>
	const string MUSHROOM_ROW = "Canvas/UIRoomDlg/inappShop/roomShopList_mushroom/attachParent/listAttackParent/item";
	const string BOOK = "Canvas/UIRoomDlg/userlist/";
	/// <summary>
	/// Built on BOOK; the book test strips GROUP.Length characters so only "itemListN/…" remains.
	/// </summary>
	const string GROUP = BOOK + "roomUserList/attachParent/listAttackParent/UIRoomUserGroup(Clone)/";

	// A player who collected characters 1 to 3 and bought the first mushroom (level 2) and the first
	// character's house (level 1).
	static void Collected()
	{
		// Three collected entries, tableIdx 1 to 3, none black-seeded; the room test expects them
		// in slot1 to slot3.
		PlayerPrefs.SetString("collectData", "{\"list\":[{\"tableIdx\":1,\"isBlackSeed\":false},{\"tableIdx\":2,\"isBlackSeed\":false},{\"tableIdx\":3,\"isBlackSeed\":false}]}");
		// Shop index 1 at level 2 gives mushroom0_lv1 and mushroom0_lv2; index 11 at level 1 gives
		// char0_lv1.
		PlayerPrefs.SetString("shopData", "{\"list\":[{\"index\":1,\"level\":2},{\"index\":11,\"level\":1}]}");
	}

	static string[][] Shows(string _output)
	{
		// "\r" goes first so Windows line ends still match; for "x\n> show\nA\nB\n> wait 1" the
		// text before the first show is skipped, the rest is cut at the next "\n> " prompt and
		// split into ["A","B"]; lines may be empty.
		return _output.Replace("\r", "").Split("> show\n").Skip(1).Select(s => s.Split("\n> ")[0].Split('\n')).ToArray();
	}

	static string Seed(string[] _show)
	{
		// Takes the first line that starts with the counter path and a space and returns the
		// second space-separated token, still quoted, e.g. "\"60\""; First throws if the counter
		// is not printed.
		return _show.First(l => l.StartsWith("Canvas/UIRoomDlg/seed/textGold ")).Split(' ')[1];
	}

	[Fact]
	public void Room_ShowsTheBoughtModelsAtTheirLevel_AndTheCollectedCharacters()
	{
		// One `show`, so Shows(output)[0] is the room; the scene line after btnMain is printed
		// outside any show.
		string output = PlayerRun.Run("room", "wait 1\nshow\nclick btnMain\nwait 1\nscene\n", Collected);
		string[] room = Shows(output)[0];

		Assert.Contains("RoomStage/mushroomList0/mushroom0_lv1", room);
		Assert.Contains("RoomStage/mushroomList0/mushroom0_lv2", room);
		Assert.DoesNotContain("RoomStage/mushroomList0/mushroom0_lv3", room);
		Assert.Contains("RoomStage/charList0/char0_lv1", room);
		// Only the first mushroom is bought, so the second list shows nothing.
		Assert.DoesNotContain(room, l => l.StartsWith("RoomStage/mushroomList1/"));
		// For i = 2 the line expected is "RoomStage/slot2/char_02(Clone)".
		for (int i = 1; i <= 3; i++)
			Assert.Contains("RoomStage/slot" + i + "/char_0" + i + "(Clone)", room);
		// Only three characters are collected, so slot0 and slot4 hold no clone.
		Assert.DoesNotContain(room, l => l.Contains("(Clone)") && (l.StartsWith("RoomStage/slot4/") || l.StartsWith("RoomStage/slot0/")));
		// Checked on the whole output because the scene line is not inside a show.
		Assert.Contains("scene: main", output.Replace("\r", "").Split('\n'));
	}

	// In-process: the player shows no positions.
	[Fact]
	public void Room_CharactersWalkAboutInTheirSlotsArea()
	{
		// GAME_PREFS_DIR points at a new directory before Collected writes prefs and the tables
		// and game info load.
		Environment.SetEnvironmentVariable("GAME_PREFS_DIR", PlayerRun.NewPrefsDir());
		Collected();
		XcSingleton<TableMgr>.Instance.CheckLoad();
		XcSingleton<GameInfoMgr>.Instance.Load();
		Host.LoadScene("room");
		Host.Wait(1);

		Transform slot = Host.Find("RoomStage/slot2").transform;
		Transform entity = Host.Find("RoomStage/slot2/char_02(Clone)").transform;
		// On load the character stands exactly on its slot.
		Assert.Equal(slot.position, entity.position);
		bool moved = false;
		// Twenty samples 0.5 s apart cover 10 s; moved stays true once any sample differs, and
		// every sample must be within 1.6 units.
		for (int i = 0; i < 20; i++)
		{
			Host.Wait(0.5f);
			moved |= entity.position != slot.position;
			Assert.True(Vector3.Distance(entity.position, slot.position) <= 1.6f);
		}
		Assert.True(moved);
		// Sized by the sunshine bonus: none bought gives the base speed 0.1.
		Assert.Equal(1.1f, entity.localScale.x, 3);
	}

	[Fact]
	public void BlackSeed_ComesWithTime_InfectsACharacter_AndTapsCureThem()
	{
		// Kept for the second visit, which must see the cure saved.
		string dir = PlayerRun.NewPrefsDir();
		// One tap on the body of the seed and of each character, e.g. "tap
		// RoomStage/slot1/char_01(Clone)/body\n"; tapping all three reaches whichever one was
		// infected.
		string taps = string.Concat(new[] { "slot0/blackseed", "slot1/char_01", "slot2/char_02", "slot3/char_03" }.Select(p => "tap RoomStage/" + p + "(Clone)/body\n"));
		// Three shows: at 29 s, at 37 s, and after the taps.
		string[][] shows = Shows(PlayerRun.Run("room", "wait 29\nshow\nwait 8\nshow\n" + taps + "show\n", Collected, dir));

		Assert.DoesNotContain(shows[0], l => l.Contains("blackseed") || l.EndsWith("/black"));
		Assert.Contains("RoomStage/slot0/blackseed(Clone)/black", shows[1]);
		// Some character other than the seed carries a black child.
		Assert.Contains(shows[1], l => l.StartsWith("RoomStage/slot") && l.EndsWith("(Clone)/black") && !l.Contains("blackseed"));
		// A body line passes only when the same show has no matching "/black" line, so at least
		// one character stays uninfected.
		Assert.Contains(shows[1], l => l.StartsWith("RoomStage/slot") && l.EndsWith("(Clone)/body") && !shows[1].Contains(l.Replace("/body", "/black")));
		Assert.DoesNotContain(shows[2], l => l.Contains("blackseed") || l.EndsWith("/black"));
		Assert.Contains("fx_succes_blaack(Clone)", shows[2]);
		Assert.Contains("fx_touch_full(Clone)", shows[2]);

		// Cured for good: the next visit shows no black one.
		string[] again = Shows(PlayerRun.Run("room", "wait 1\nshow\n", null, dir))[0];
		Assert.DoesNotContain(again, l => l.EndsWith("/black") || l.Contains("blackseed"));
	}

	[Fact]
	public void RandomBox_AppearsNowAndThen_AndATapGivesItsSeeds()
	{
		// No setup: the counts start from the default prefs.
		string[][] shows = Shows(PlayerRun.Run("room", "wait 1\nshow\nwait 30\nshow\ntap roombox\nshow\n"));

		Assert.DoesNotContain("RoomStage/roombox", shows[0]);
		Assert.Contains("RoomStage/roombox", shows[1]);
		Assert.DoesNotContain("RoomStage/roombox", shows[2]);
		// With the 10 seeds from the box the counter reads 60, so the run started with 50.
		Assert.Equal("\"60\"", Seed(shows[2]));
		Assert.Contains("Canvas/UIMsgBoxMgr/UIMsgBox(Clone)/textMsg \"You got 10 seeds.\"", shows[2]);
	}

	[Fact]
	public void Shop_OpeningAMushroomSpendsSeeds_ShowsItsModel_AndIsSaved()
	{
		string dir = PlayerRun.NewPrefsDir();
		// Shared by the revisit below.
		string[][] shows = Shows(PlayerRun.Run("room", "click btnShop\nclick btnMushroom\nshow\nclick item1/btnBuy_open\nshow\n", null, dir));

		Assert.Contains(MUSHROOM_ROW + "1/btnBuy_open/textCost_open \"20\"", shows[0]);
		// 50 at start minus the 20 opening cost.
		Assert.Equal("\"30\"", Seed(shows[1]));
		Assert.Contains("RoomStage/mushroomList0/mushroom0_lv1/cr_lv_fx(Clone)", shows[1]);
		Assert.Contains(MUSHROOM_ROW + "1/btnBuy_lv/textLevel_lv \"1/3\"", shows[1]);
		// Level 2 costs 40 (see the next test), more than the 30 left.
		Assert.Contains(MUSHROOM_ROW + "1/btnBuy_lv [disabled]", shows[1]);

		string[] again = Shows(PlayerRun.Run("room", "wait 1\nshow\n", null, dir))[0];
		Assert.Contains("RoomStage/mushroomList0/mushroom0_lv1", again);
		Assert.Equal("\"30\"", Seed(again));
	}

	[Fact]
	public void Shop_SwappingGoldForSeedsAfterTheConfirm_ThenLevelsUpToMax()
	{
		// Shows: the trade box, after Cancel, after OK, then after open plus one, two and three
		// level clicks.
		string output = PlayerRun.Run("room", "click btnShop\nclick changeSeed0/btnClick\nshow\nclick btnCancel\nshow\n"
			+ "click changeSeed0/btnClick\nclick btnOk\nshow\nclick btnOk\nclick btnMushroom\nclick item1/btnBuy_open\n"
			+ "click item1/btnBuy_lv\nshow\nclick item1/btnBuy_lv\nshow\nclick item1/btnBuy_lv\nshow\n");
		string[][] shows = Shows(output);

		Assert.Contains("Canvas/UIMsgBoxMgr/UIMsgBox(Clone)/textMsg \"Trade 10 gold for 100 seeds?\"", shows[0]);
		// Cancel leaves the 50 starting seeds.
		Assert.Equal("\"50\"", Seed(shows[1]));
		// Gold 20 after paying 10; seeds 50 + 100 = 150.
		Assert.Contains("Canvas/UIRoomDlg/gold/textGold \"20\"", shows[2]);
		Assert.Equal("\"150\"", Seed(shows[2]));
		Assert.Contains("Canvas/UIMsgBoxMgr/UIMsgBox(Clone)/textMsg \"You got 100 seeds.\"", shows[2]);

		// 20 to open, then 40 and 80 for levels 2 and 3; at 3/3 a click buys nothing.
		Assert.Equal("\"90\"", Seed(shows[3]));
		// 150 - 20 - 40 = 90, with the next level at 80.
		Assert.Contains(MUSHROOM_ROW + "1/btnBuy_lv/textCost_lv \"80\"", shows[3]);
		Assert.Contains("RoomStage/mushroomList0/mushroom0_lv2", shows[3]);
		// 90 - 80 = 10.
		Assert.Equal("\"10\"", Seed(shows[4]));
		Assert.Contains(MUSHROOM_ROW + "1/btnBuy_lv/textLevel_lv \"3/3\"", shows[4]);
		Assert.Contains(MUSHROOM_ROW + "1/maxLv", shows[4]);
		Assert.Contains("RoomStage/mushroomList0/mushroom0_lv3", shows[4]);
		// The click at 3/3 changes nothing: the screens match once blank lines are dropped.
		Assert.Equal(shows[4].Where(l => l != ""), shows[5].Where(l => l != ""));
	}

	[Fact]
	public void Shop_OpeningTheLastPieceOfAStageGroup_SaysItIsOpen_AndUnlocksItsItems()
	{
		// Only character 1 and shop item 11, no mushroom; opening item1 completes the stage group.
		string[] shop = Shows(PlayerRun.Run("room", "click btnShop\nclick btnMushroom\nclick item1/btnBuy_open\nshow\n", () =>
		{
			PlayerPrefs.SetString("collectData", "{\"list\":[{\"tableIdx\":1,\"isBlackSeed\":false}]}");
			PlayerPrefs.SetString("shopData", "{\"list\":[{\"index\":11,\"level\":1}]}");
		}))[0];

		// The expected text ends in an escaped "\n".
		Assert.Contains("Canvas/UIMsgBoxMgr/UIMsgBox(Clone)/textMsg \"A new stage group is open!\\n\"", shop);
		Assert.DoesNotContain(MUSHROOM_ROW + "2/imgLock", shop);
		// Item 2 unlocks while item 3 stays locked.
		Assert.Contains(MUSHROOM_ROW + "3/imgLock", shop);
	}

	// In-process: the rows' rules; a shortfall can only meet an enabled button when the price went up
	// after the row was drawn.
	[Fact]
	public void Shop_Rules_LockByStageGroup_AndAShortfallGetsTheBoxAndBuysNothing()
	{
		Environment.SetEnvironmentVariable("GAME_PREFS_DIR", PlayerRun.NewPrefsDir());
		XcSingleton<TableMgr>.Instance.CheckLoad();
		XcSingleton<GameInfoMgr>.Instance.Load();
		Host.LoadScene("room");
		// Frames let the scene and then the shop rows build before the rows are read.
		Host.Frame();
		Host.Find("btnShop").GetComponent<Button>().onClick.Invoke();
		Host.Find("btnChar").GetComponent<Button>().onClick.Invoke();
		Host.Frame();

		// The character tab's first row is open and the second waits for stage group 2.
		UIRoomShopItem open = Host.Find("item11").GetComponent<UIRoomShopItem>();
		UIRoomShopItem locked = Host.Find("item12").GetComponent<UIRoomShopItem>();
		Assert.True(open.btnBuy_open.interactable);
		Assert.False(open.imgLock.activeSelf);
		Assert.True(locked.imgLock.activeSelf);
		Assert.Equal("Opens at stage group 2", locked.textLock.text);

		GameDataManagement data = XcSingleton<GameInfoMgr>.Instance.gameData;
		// Adds the difference so gold is exactly 4, e.g. 30 plus -26.
		data.AddGold(-data.getGold + 4);
		open.btnBuy_open.onClick.Invoke();
		Host.Frame();

		// The shortfall keeps the gold, writes no buy record for 11 and opens the gold box.
		Assert.Equal(4, data.getGold);
		Assert.Null(XcSingleton<GameInfoMgr>.Instance.shopData.GetBuyData(11));
		Assert.Equal("Not enough gold.", Host.Find("UIMsgBox(Clone)/textMsg").GetComponent<Text>().text);
	}

	[Fact]
	public void Book_ListsTheCharactersInFours_GreysTheUncollected_AndShowsOneOnClick()
	{
		// Clicks the fourth item of the first group, then closes the book.
		string output = PlayerRun.Run("room", "click btnUser\nshow\nclick " + GROUP + "itemList3/btnClick\nshow\nclick " + BOOK
			+ "btnClose\nwait 1\nshow\n", Collected);
		string[][] shows = Shows(output);

		// Six book characters: a group of four and one of two; 4, 5 and 6 are not collected.
		string[] items = shows[0].Where(l => l.StartsWith(GROUP) && (l.EndsWith("/imgIcon") || l.EndsWith("/imgDisable")))
			.Select(l => l.Substring(GROUP.Length)).ToArray();
		// Both groups share the GROUP prefix, so only print order separates them; item 3 of the
		// first group and both items of the second carry imgDisable.
		Assert.Equal(new[] { "itemList0/imgIcon", "itemList1/imgIcon", "itemList2/imgIcon", "itemList3/imgIcon", "itemList3/imgDisable",
			"itemList0/imgIcon", "itemList0/imgDisable", "itemList1/imgIcon", "itemList1/imgDisable" }, items);
		// The book opens on the first character.
		Assert.Contains(BOOK + "userAttach/char_01(Clone)", shows[0]);
		Assert.Contains(BOOK + "showPanel/textDest \"Momo loves naps in the sun.\"", shows[0]);
		// Clicking an uncollected entry still shows its model and text.
		Assert.Contains(BOOK + "userAttach/char_04(Clone)", shows[1]);
		Assert.DoesNotContain(BOOK + "userAttach/char_01(Clone)", shows[1]);
		Assert.Contains(BOOK + "showPanel/textDest \"Lulu sings to the mushrooms.\"", shows[1]);
		// After closing, nothing under the book is printed.
		Assert.DoesNotContain(shows[2], l => l.StartsWith(BOOK));
		Assert.Contains("Canvas/UIRoomDlg/menu/btnUser", shows[2]);
	}
}
