/// <summary>
/// A bought shop item (shop index) and its level; only those two are saved.
/// </summary>
public class ShopSaveData
{
    public int index;
    public int level;

    public ShopSaveData(int _index, int _level)
    {
        index = _index;
        level = _level;
    }

    public ShopRecord getRecord
    {
        get
        {
            ShopTable table = XcSingleton<TableMgr>.Instance.shopTable;
            return null == table ? null : table.GetRecord(index);
        }
    }

    /// <summary>
    /// Price of the next level.
    /// </summary>
    public int GetNeedGold()
    {
        ShopRecord record = getRecord;
        return null == record ? 0 : record.GetNeed(level);
    }
}
