/// <summary>
/// Game settings: links, gold packs, stage costs, replay and ad rewards, stage group unlock rules.
/// </summary>
public class Define : XcSingleton<Define>
{
    public const string review_url = "https://example.com/game/review";
    public const string facebook_url = "https://example.com/game/facebook";
    public const string twitter_url = "https://example.com/game/twitter";
    public const string mitetia_url = "https://example.com/game/studio";
    public const string soundpermission_url = "https://example.com/game/sound";

    /// <summary>
    /// Event window of the day: 0 none, 1 to 3 (set by UIEventDlg).
    /// </summary>
    public static int eventStageIndex = 0;

    static readonly int[] ms_rewardGold = { 30, 100, 220, 500 };

    public int need_replay_event_gold = 5;
    public int replay_event_count = 1;
    public int showAds_reward_gold = 3;
    public int showAds_reward_seed = 30;

    /// <summary>
    /// Gold of the store's gold pack tier 0 to 3.
    /// </summary>
    public static int GetRewardGold(int _tier)
    {
        if (_tier < 0 || _tier >= ms_rewardGold.Length)
        {
            return 0;
        }
        return ms_rewardGold[_tier];
    }

    /// <summary>
    /// Seeds it costs to start a map (its table cost).
    /// </summary>
    public static int GetStageCost(int _mapIndex)
    {
        MapTable table = XcSingleton<TableMgr>.Instance.mapTable;
        MapRecord record = null == table ? null : table.GetRecord(_mapIndex);
        return null == record ? 0 : record.cost;
    }

    /// <summary>
    /// Unlock rule of stage group _index + 2, or null.
    /// </summary>
    public StageGroupOpenCheck GetStageGroupOpenCheck(int _index)
    {
        var list = XcSingleton<TableMgr>.Instance.openCheckList;
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].group == _index + 2)
            {
                return list[i];
            }
        }
        return null;
    }
}
