/*
 * Tests the saved player and the tables in-process through the shared XcSingleton instances of
 * TableMgr and GameInfoMgr. Each test points GAME_PREFS_DIR at a fresh folder, so saves stay
 * apart. NewPlayer loads the tables before the player, and every test starts from it. Play writes
 * progress into each section, and GetData and SetData move the whole player as one string. The
 * stage group and bonus tests add collected characters and bought items by index, then read the
 * rules the tables give for them.
 */
using System;
using System.IO;
using GameDefine;
using UnityEngine;
using Xunit;

// The saved player (GameInfoMgr) and the tables (TableMgr), as the game calls them.
public class DataTests
{
    /// <summary>
    /// A new GUID-named folder per call is an empty prefs store, which these tests treat as a new
    /// device; the environment variable is process-wide, so it holds for every later access.
    /// </summary>
    static string UsePrefsDir()
    {
        string dir = Path.Combine(Path.GetTempPath(), "data-tests-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        Environment.SetEnvironmentVariable("GAME_PREFS_DIR", dir);
        return dir;
    }

    static GameInfoMgr NewPlayer()
    {
        // The folder is switched first, so Load reads the new empty store; the tables are loaded
        // before the player.
        UsePrefsDir();
        XcSingleton<TableMgr>.Instance.CheckLoad();
        XcSingleton<GameInfoMgr>.Instance.Load();
        return XcSingleton<GameInfoMgr>.Instance;
    }

    // Some progress in every section.
    static void Play(GameInfoMgr _info)
    {
        // A new player's 30 gold plus 120 gives the 150 the reload test expects.
        _info.gameData.AddGold(120);
        _info.gameData.AddSkill_time(2);
        _info.gameData.SetStageIdx(3);
        _info.gameData.SetLanguage(SystemLanguage.Korean);
        _info.collectData.AddCollectData(2);
        _info.collectData.AddCollectData(0);
        // GetCollectData takes the same index that was given to AddCollectData.
        _info.collectData.GetCollectData(0).isBlackSeed = true;
        _info.shopData.AddBuyData(1);
        _info.shopData.GetBuyData(1).level = 2;
        _info.misstionData.SetMisstion(eMISSTION_TYPE.review);
    }

    static string Text(int _id)
    {
        return XcSingleton<TableMgr>.Instance.stringTable.GetText(_id);
    }

    [Fact]
    public void CheckSave_ThenARestart_LoadsTheSamePlayer()
    {
        GameInfoMgr info = NewPlayer();
        string dir = Environment.GetEnvironmentVariable("GAME_PREFS_DIR");
        Play(info);
        info.CheckSave();
        // The whole player as one string, compared after the reload.
        string saved = info.GetData();

        // Another prefs folder is another device: a new player there.
        UsePrefsDir();
        info.Load();
        // 30 gold and no bought items are a new player's defaults, not the 150 just saved.
        Assert.Equal(30, info.gameData.getGold);
        Assert.Empty(info.shopData.getShopDataList);

        // Back to the first folder: Load must read what CheckSave wrote there.
        Environment.SetEnvironmentVariable("GAME_PREFS_DIR", dir);
        info.Load();
        // An identical string shows every section came back, not only the fields checked below.
        Assert.Equal(saved, info.GetData());
        Assert.Equal(150, info.gameData.getGold);
        Assert.Equal(SystemLanguage.Korean, info.gameData.getLanguage);
        Assert.True(info.collectData.GetCollectData(0).isBlackSeed);
        Assert.Equal(2, info.shopData.GetBuyData(1).level);
    }

    [Fact]
    public void SetData_RestoresEverySection_AndASectionLeftOutKeepsItsValues()
    {
        GameInfoMgr info = NewPlayer();
        Play(info);
        string data = info.GetData();
        UsePrefsDir();
        info.Load();
        // Data from the first player, put into a fresh one, gives back the identical string.
        info.SetData(data);
        Assert.Equal(data, info.GetData());

        // Only gameData is given, and only two of its fields.
        info.SetData("{\"gameData\":{\"gold\":7,\"seed\":9}}");
        Assert.Equal(7, info.gameData.getGold);
        Assert.Equal(9, info.gameData.getSeed);
        // Sections missing from the string keep what Play set: character 2, item 1 at level 2 and
        // the review mission.
        Assert.NotNull(info.collectData.GetCollectData(2));
        Assert.Equal(2, info.shopData.GetBuyData(1).level);
        Assert.True(info.misstionData.IsCompleteMisstion());
    }

    [Theory]
    [InlineData(new[] { 0 }, new[] { 1, 11 })]  // the black seed is no character
    [InlineData(new[] { 1 }, new[] { 1 })]      // character item missing
    [InlineData(new[] { 1 }, new[] { 11 })]     // mushroom item missing
    public void StageGroup2_StaysLocked_UntilItsWholeRuleIsMet(int[] _collect, int[] _buy)
    {
        GameInfoMgr info = NewPlayer();
        foreach (int index in _collect)
            info.collectData.AddCollectData(index);
        foreach (int index in _buy)
            info.shopData.AddBuyData(index);
        // While group 2 stays shut, the stage group level stays at 1.
        Assert.False(info.IsOpenStageGroupIndex(2));
        Assert.Equal(1, info.GetStageGroupLevel());
    }

    [Fact]
    public void StageGroup2_Opens_AndALockedGroup3StopsTheLevelBeforeAnOpenGroup4()
    {
        GameInfoMgr info = NewPlayer();
        info.collectData.AddCollectData(1);
        // Character 1 with items 1 and 11 meets the whole rule for group 2, unlike each row of the
        // theory above.
        info.shopData.AddBuyData(1);
        info.shopData.AddBuyData(11);
        Assert.True(info.IsOpenStageGroupIndex(2));
        Assert.Equal(2, info.GetStageGroupLevel());

        // Group 4's rule (3 characters, items of shape 2) without group 3's items (shape 1).
        info.collectData.AddCollectData(2);
        info.collectData.AddCollectData(3);
        info.shopData.AddBuyData(3);
        info.shopData.AddBuyData(13);
        Assert.False(info.IsOpenStageGroupIndex(3));
        Assert.True(info.IsOpenStageGroupIndex(4));
        // The level counts open groups from 1 upward and stops at the first shut one: 1 and 2 are
        // open and 3 is shut, so the level is 2 although group 4 is open.
        Assert.Equal(2, info.GetStageGroupLevel());
    }

    [Fact]
    public void Bonuses_SumOverBoughtItems_AtTheirLevels()
    {
        GameInfoMgr info = NewPlayer();
        Assert.Equal(0, info.GetGrowMaxDown());
        // A new player buys nothing, yet the sunshine speed is already 0.1, while grow-max-down is
        // 0.
        Assert.Equal(0.1f, info.GetSunshineAddSpeed(), 3);

        // Rows of item index and the level it is set to.
        int[,] bought = { { 1, 2 }, { 4, 1 }, { 14, 3 }, { 2, 3 }, { 12, 1 }, { 3, 2 }, { 13, 1 } };
        for (int i = 0; i < bought.GetLength(0); i++)
        {
            info.shopData.AddBuyData(bought[i, 0]);
            info.shopData.GetBuyData(bought[i, 0]).level = bought[i, 1];
        }
        // The expectations are written as sums, one term for each bought item that adds to the
        // bonus: three terms here and two for the spawn rate.
        Assert.Equal(10 + 3 + 6, info.GetGrowMaxDown());
        Assert.Equal(30 + 5, info.GetBlackSeedSpawnRate());
        Assert.Equal(0.3f + 0.1f, info.GetSunshineAddSpeed(), 3);
    }

    [Fact]
    public void GetText_UsesThePlayersLanguage_ElseEnglish()
    {
        GameInfoMgr info = NewPlayer();
        info.gameData.SetLanguage(SystemLanguage.Korean);
        // Korean has its own text for 28, while 307 gives the English text.
        Assert.Equal("게임을 종료할까요?", Text(28));
        Assert.Equal("A shy guest from far away.", Text(307));

        info.gameData.SetLanguage(SystemLanguage.French);
        // With the language set to French, the English text for 28 is returned.
        Assert.Equal("Quit the game?", Text(28));
        // Text ids the game uses, including the LanguageKey entries, must be non-empty with the
        // language still French.
        int[] used = { 3, 11, 13, 18, 19, 20, 21, 24, 28, 41, 45, 46, 48, 49, 50, 52, 53, 54,
            (int)LanguageKey.SYSTEM_ERROR_2, (int)LanguageKey.SYSTEM_ERROR_3, (int)LanguageKey.VERSION_CHCEK };
        foreach (int id in used)
            Assert.NotEmpty(Text(id));
    }

    [Fact]
    public void Tables_HoldAMapForEveryGroupAndWindow_AndARewardForEveryMap()
    {
        NewPlayer();
        MapTable maps = XcSingleton<TableMgr>.Instance.mapTable;
        // Groups 1 to 4 each have a map to select; event windows 1 to 3 and tutorial group 0 each
        // have a non-empty stage list.
        for (int group = 1; group <= 4; group++)
            Assert.NotNull(maps.GetSelectMapRecord(group));
        for (int window = 1; window <= 3; window++)
            Assert.NotEmpty(maps.GetGroupList(eMAP_KIND.event_stage, window));
        Assert.NotEmpty(maps.GetGroupList(eMAP_KIND.tutorial, 0));
        Assert.Equal(eMAP_KIND.clear_stage, maps.GetRecord(MapTable.start_index_stage_clear).type_kind);

        // Indexes 0 to 199 are scanned; a missing index gives null and is skipped, so only maps
        // that exist are checked.
        for (int index = 0; index < 200; index++)
        {
            MapRecord map = maps.GetRecord(index);
            if (map == null)
                continue;
            Assert.True(map.waveCount >= 1);
            // Every map that exists needs a reward row for its kind and index, looked up with 3 as
            // the first argument.
            Assert.NotNull(XcSingleton<TableMgr>.Instance.rewardTable.GetRecord(3, map.type_kind, map.type_index));
        }
    }
}
