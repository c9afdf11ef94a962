using GameDefine;

/// <summary>
/// The reward for clearing a map (kind, type_index) with `star` stars: rewardType and amount.
/// </summary>
public class RewardRecordData
{
    public eMAP_KIND kind;
    public int type_index;
    public int star;
    public eREWARD_TYPE rewardType;
    public int amount;

    public RewardRecordData(TableRow _row)
    {
        kind = _row.GetEnum<eMAP_KIND>("kind");
        type_index = _row.GetInt("type_index");
        star = _row.GetInt("star");
        rewardType = _row.GetEnum<eREWARD_TYPE>("reward_type");
        amount = _row.GetInt("amount");
    }
}
