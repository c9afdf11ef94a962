/*
 * Keeps the list of collected entities and saves it through the InfoManagement GetData and SetData
 * pair. At play time, AddCollectData grows the list and marks it for saving. SetData rebuilds the
 * whole list from saved data. Entries are found by a linear scan on tableIdx, and AddCollectData
 * keeps each index at most once.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Collected characters, one CollectSaveData per entity index. Entry 0 is the room's black seed,
/// not a character.
/// </summary>
public class CollectDataManagement : InfoManagement
{
    List<CollectSaveData> m_collectList = new List<CollectSaveData>();

    public override string getName
    {
        get { return "collectData"; }
    }

    public List<CollectSaveData> getCollectList
    {
        get { return m_collectList; }
    }

    public override void Init()
    {
        m_collectList.Clear();
    }

    /// <summary>
    /// Adds the entity when it is in the table and not collected yet.
    /// </summary>
    public void AddCollectData(int _index)
    {
        // A duplicate index is ignored, so adding the same entity twice changes nothing.
        if (null != GetCollectData(_index))
        {
            return;
        }
        EntityTable table = XcSingleton<TableMgr>.Instance.entityTable;
        // The table check is skipped while the entity table is not loaded, so the index is then
        // added unchecked.
        if (null != table && null == table.GetRecord(_index))
        {
            Debug.LogError("CollectDataManagement::AddCollectData()[ no entity ] : " + _index);
            return;
        }
        m_collectList.Add(new CollectSaveData(_index));
        isNeedSave = true;
    }

    public CollectSaveData GetCollectData(int _index)
    {
        for (int i = 0; i < m_collectList.Count; i++)
        {
            if (m_collectList[i].tableIdx == _index)
            {
                return m_collectList[i];
            }
        }
        return null;
    }

    public int GetCollectCount()
    {
        int count = 0;
        for (int i = 0; i < m_collectList.Count; i++)
        {
            // Index 0, the black seed, is not counted: a list holding 0, 4 and 7 gives 2.
            if (m_collectList[i].tableIdx != 0)
            {
                count++;
            }
        }
        return count;
    }

    public override Dictionary<string, object> GetData()
    {
        List<object> list = new List<object>();
        for (int i = 0; i < m_collectList.Count; i++)
        {
            Dictionary<string, object> item = new Dictionary<string, object>();
            // roomEntity is not saved; only the index and the black-seed flag are.
            item["tableIdx"] = m_collectList[i].tableIdx;
            item["isBlackSeed"] = m_collectList[i].isBlackSeed;
            list.Add(item);
        }
        Dictionary<string, object> data = new Dictionary<string, object>();
        data["list"] = list;
        return data;
    }

    public override void SetData(Dictionary<string, object> _data)
    {
        // Init clears the list first, so loading replaces the list rather than merging into it.
        // Loading does not set isNeedSave.
        Init();
        List<Dictionary<string, object>> list = GetList(_data, "list");
        for (int i = 0; i < list.Count; i++)
        {
            // A saved row without tableIdx becomes index 0.
            CollectSaveData save = new CollectSaveData(GetInt(list[i], "tableIdx", 0));
            save.isBlackSeed = GetBool(list[i], "isBlackSeed");
            m_collectList.Add(save);
        }
    }
}
