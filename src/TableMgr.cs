/*
 * Holds every game table as shared state. CheckLoad parses the text files once into typed tables
 * and record lists, and other code then reads them through these fields.
 */
using System.Collections.Generic;

/// <summary>
/// The game's tables, loaded once from the text files under Resources/Table (tab-separated, header
/// line of column names).
/// </summary>
public class TableMgr : XcSingleton<TableMgr>
{
    public StringTable stringTable;
    public EntityTable entityTable;
    public ShopTable shopTable;
    public MapTable mapTable;
    public RewardTable rewardTable;
    public List<MisstionRecord> misstionList = new List<MisstionRecord>();
    public List<StageGroupOpenCheck> openCheckList = new List<StageGroupOpenCheck>();
    bool m_isLoad = false;

    public void CheckLoad()
    {
        if (m_isLoad)
        {
            return;
        }
        // The flag is set before any file is read, so every later call returns at once and the
        // lists below are never filled twice, even if a load throws partway.
        m_isLoad = true;

        stringTable = new StringTable(TableRow.Load("Table/string"));
        entityTable = new EntityTable(TableRow.Load("Table/entity"));
        shopTable = new ShopTable(TableRow.Load("Table/shop"));
        mapTable = new MapTable(TableRow.Load("Table/map"));
        rewardTable = new RewardTable(TableRow.Load("Table/reward"));

        // Missions and stage-group unlock rules are kept as plain lists in file order, not keyed
        // by index.
        List<TableRow> rows = TableRow.Load("Table/misstion");
        for (int i = 0; i < rows.Count; i++)
        {
            misstionList.Add(new MisstionRecord(rows[i]));
        }
        rows = TableRow.Load("Table/stagegroup");
        for (int i = 0; i < rows.Count; i++)
        {
            openCheckList.Add(new StageGroupOpenCheck(rows[i]));
        }
    }
}
