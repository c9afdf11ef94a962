/*
 * Keeps reward rows in table order and finds one by a linear scan on star, map kind and type_index
 * together. With duplicate rows the first match wins, and a missing combination returns null.
 */
using System.Collections.Generic;
using GameDefine;

/// <summary>
/// Map rewards, looked up by stars, map kind and type_index.
/// </summary>
public class RewardTable
{
    List<RewardRecordData> m_recordList = new List<RewardRecordData>();

    public RewardTable(List<TableRow> _rows)
    {
        for (int i = 0; i < _rows.Count; i++)
        {
            m_recordList.Add(new RewardRecordData(_rows[i]));
        }
    }

    public RewardRecordData GetRecord(int _star, eMAP_KIND _kind, int _typeIndex)
    {
        for (int i = 0; i < m_recordList.Count; i++)
        {
            RewardRecordData record = m_recordList[i];
            if (record.star == _star && record.kind == _kind && record.type_index == _typeIndex)
            {
                return record;
            }
        }
        return null;
    }
}
