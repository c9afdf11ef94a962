/*
 * Builds a lookup of EntityRecord keyed by index from table rows. Because it is a
 * SortedDictionary, getRecordList iterates in ascending index order.
 */
using System.Collections.Generic;

/// <summary>
/// Characters by index.
/// </summary>
public class EntityTable
{
    SortedDictionary<int, EntityRecord> m_recordList = new SortedDictionary<int, EntityRecord>();

    public EntityTable(List<TableRow> _rows)
    {
        for (int i = 0; i < _rows.Count; i++)
        {
            EntityRecord record = new EntityRecord(_rows[i]);
            // A repeated index overwrites, so the last row wins.
            m_recordList[record.index] = record;
        }
    }

    public SortedDictionary<int, EntityRecord> getRecordList
    {
        get { return m_recordList; }
    }

    public EntityRecord GetRecord(int _index)
    {
        EntityRecord record;
        // An unknown index leaves record null, and null is returned.
        m_recordList.TryGetValue(_index, out record);
        return record;
    }
}
