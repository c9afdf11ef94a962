/// <summary>
/// A collected character (entity index tableIdx). tableIdx and isBlackSeed are saved; roomEntity is
/// its live object in the room.
/// </summary>
public class CollectSaveData
{
    public int tableIdx;
    public bool isBlackSeed;
    public RoomEntity roomEntity;

    public CollectSaveData(int _tableIdx)
    {
        tableIdx = _tableIdx;
    }

    public EntityRecord getEntityRecord
    {
        get
        {
            EntityTable table = XcSingleton<TableMgr>.Instance.entityTable;
            return null == table ? null : table.GetRecord(tableIdx);
        }
    }
}
