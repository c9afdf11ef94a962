using System.Collections.Generic;
using GameDefine;
using UnityEngine;

/// <summary>
/// Maps by index. Stage room slot i plays map start_index_stage_clear + i.
/// </summary>
public class MapTable
{
    /// <summary>
    /// Index of the first clear_stage map (the smallest in the table).
    /// </summary>
    public static int start_index_stage_clear = 100;

    Dictionary<int, MapRecord> m_records = new Dictionary<int, MapRecord>();
    List<MapRecord> m_recordList = new List<MapRecord>();

    public MapTable(List<TableRow> _rows)
    {
        int first = int.MaxValue;
        for (int i = 0; i < _rows.Count; i++)
        {
            MapRecord record = new MapRecord(_rows[i]);
            m_records[record.index] = record;
            m_recordList.Add(record);
            if (record.type_kind == eMAP_KIND.clear_stage && record.index < first)
            {
                first = record.index;
            }
        }
        if (first != int.MaxValue)
        {
            start_index_stage_clear = first;
        }
    }

    public MapRecord GetRecord(int _index)
    {
        MapRecord record;
        m_records.TryGetValue(_index, out record);
        return record;
    }

    /// <summary>
    /// The maps of one kind and group in table order, e.g. the stages of event window 2.
    /// </summary>
    public List<MapRecord> GetGroupList(eMAP_KIND _kind, int _group)
    {
        List<MapRecord> list = new List<MapRecord>();
        for (int i = 0; i < m_recordList.Count; i++)
        {
            if (m_recordList[i].type_kind == _kind && m_recordList[i].group == _group)
            {
                list.Add(m_recordList[i]);
            }
        }
        return list;
    }

    /// <summary>
    /// A random normal map of stage group 1 to 4, or null.
    /// </summary>
    public MapRecord GetSelectMapRecord(int _group)
    {
        List<MapRecord> list = GetGroupList(eMAP_KIND.normal, _group);
        if (list.Count == 0)
        {
            Debug.LogError("MapTable::GetSelectMapRecord()[ no map ] group : " + _group);
            return null;
        }
        return list[Random.Range(0, list.Count)];
    }
}
