/// <summary>
/// Progress of one mission (mission table index): its count and whether its reward was received.
/// </summary>
public class MisstionSaveData
{
    public int index;
    public int value;
    public bool isReceive;

    public MisstionSaveData(int _index)
    {
        index = _index;
    }

    public MisstionRecord getRecord
    {
        get
        {
            var list = XcSingleton<TableMgr>.Instance.misstionList;
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].index == index)
                {
                    return list[i];
                }
            }
            return null;
        }
    }

    /// <summary>
    /// The goal is reached (the reward may already be received).
    /// </summary>
    public bool IsComplete()
    {
        MisstionRecord record = getRecord;
        return null != record && value >= record.goal;
    }
}
