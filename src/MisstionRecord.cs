/// <summary>
/// A mission: what it counts (type), the count to reach (goal), its reward and its text.
/// </summary>
public class MisstionRecord
{
    public int index;
    public eMISSTION_TYPE type;
    public int goal;
    public eREWARD_TYPE rewardType;
    public int amount;
    public int text;

    public MisstionRecord(TableRow _row)
    {
        index = _row.GetInt("index");
        type = _row.GetEnum<eMISSTION_TYPE>("type");
        goal = _row.GetInt("goal");
        rewardType = _row.GetEnum<eREWARD_TYPE>("reward_type");
        amount = _row.GetInt("amount");
        text = _row.GetInt("text");
    }

    public string GetText()
    {
        return string.Format(XcSingleton<TableMgr>.Instance.stringTable.GetText(text), goal);
    }
}
