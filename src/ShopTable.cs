/*
 * Builds a ShopRecord from each table row and stores it twice: in a dictionary keyed by the
 * record's index for lookup, and in a list in row order for display.
 */
using System.Collections.Generic;

/// <summary>
/// Shop items by index, in table order.
/// </summary>
public class ShopTable
{
    Dictionary<int, ShopRecord> m_records = new Dictionary<int, ShopRecord>();
    List<ShopRecord> m_recordList = new List<ShopRecord>();

    public ShopTable(List<TableRow> _rows)
    {
        for (int i = 0; i < _rows.Count; i++)
        {
            ShopRecord record = new ShopRecord(_rows[i]);
            // A repeated index replaces the earlier record in the dictionary, but both records
            // stay in the list.
            m_records[record.index] = record;
            m_recordList.Add(record);
        }
    }

    public List<ShopRecord> getRecordList
    {
        get { return m_recordList; }
    }

    public ShopRecord GetRecord(int _index)
    {
        ShopRecord record;
        // An unknown index leaves record null, so null is returned.
        m_records.TryGetValue(_index, out record);
        return record;
    }
}
