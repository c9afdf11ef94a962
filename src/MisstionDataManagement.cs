/*
 * Keeps each mission's progress record and the date of the last daily refresh, saved as JSON in
 * PlayerPrefs by the base class. GetSaveData creates missing records on demand, and every other
 * method reaches progress through it. CheckMisstion recounts the shop-based missions from the
 * bought items in shopData and only sets isNeedSave, so a later save must write the change.
 * SetMisstion and CheckDayReward save at once. The mission table in TableMgr must be loaded before
 * any of these are called.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// Missions of the mission table: progress and received rewards, and the day of the last daily
/// mission.
/// </summary>
public class MisstionDataManagement : InfoManagement
{
    List<MisstionSaveData> m_misstionList = new List<MisstionSaveData>();
    /// <summary>
    /// Holds the "yyyy-MM-dd" of the last daily refresh; the empty default never matches a date, so
    /// the first CheckDayReward always refreshes.
    /// </summary>
    string m_dayTime = string.Empty;

    public override string getName
    {
        get { return "misstionData"; }
    }

    public override void Init()
    {
        m_misstionList.Clear();
        m_dayTime = string.Empty;
    }

    /// <summary>
    /// The progress of a mission of the table, made when first asked for.
    /// </summary>
    public MisstionSaveData GetSaveData(int _index)
    {
        // A linear search; an index not found gets a new record with value 0 appended, so even a
        // read adds that mission to the next save.
        for (int i = 0; i < m_misstionList.Count; i++)
        {
            if (m_misstionList[i].index == _index)
            {
                return m_misstionList[i];
            }
        }
        MisstionSaveData save = new MisstionSaveData(_index);
        m_misstionList.Add(save);
        return save;
    }

    /// <summary>
    /// Updates the progress of the missions counted from the saved data (shop items and levels).
    /// </summary>
    public void CheckMisstion(eMISSTION_TYPE _type)
    {
        // Only these three types are derived from shop data; any other type leaves progress
        // unchanged.
        if (_type != eMISSTION_TYPE.have_mushroom && _type != eMISSTION_TYPE.mushroom_total_lv && _type != eMISSTION_TYPE.user_total_lv)
        {
            return;
        }
        // user_total_lv sums character levels, while the two mushroom types count or sum MUSHROOM
        // items.
        eSHAPE_TYPE shape = _type == eMISSTION_TYPE.user_total_lv ? eSHAPE_TYPE.CHAR : eSHAPE_TYPE.MUSHROOM;
        int value = 0;
        List<ShopSaveData> shopList = XcSingleton<GameInfoMgr>.Instance.shopData.getShopDataList;
        for (int i = 0; i < shopList.Count; i++)
        {
            ShopRecord record = shopList[i].getRecord;
            if (null == record || record.shape_type != shape)
            {
                continue;
            }
            // Example: two mushrooms bought at levels 3 and 5 give have_mushroom 2 and
            // mushroom_total_lv 8.
            value += _type == eMISSTION_TYPE.have_mushroom ? 1 : shopList[i].level;
        }
        var list = XcSingleton<TableMgr>.Instance.misstionList;
        for (int i = 0; i < list.Count; i++)
        {
            MisstionSaveData save = GetSaveData(list[i].index);
            // Only a changed value marks the section dirty, so repeated checks with the same
            // totals cause no save.
            if (list[i].type == _type && save.value != value)
            {
                save.value = value;
                isNeedSave = true;
            }
        }
    }

    /// <summary>
    /// Completes a one-off mission (review, facebook, twitter) and saves.
    /// </summary>
    public void SetMisstion(eMISSTION_TYPE _type)
    {
        var list = XcSingleton<TableMgr>.Instance.misstionList;
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].type == _type)
            {
                // Setting value to goal makes IsComplete true; isReceive is untouched, so an
                // already received reward stays received.
                GetSaveData(list[i].index).value = list[i].goal;
            }
        }
        Save();
    }

    public void InitCheckMisstion()
    {
        CheckMisstion(eMISSTION_TYPE.have_mushroom);
        CheckMisstion(eMISSTION_TYPE.mushroom_total_lv);
        CheckMisstion(eMISSTION_TYPE.user_total_lv);
    }

    /// <summary>
    /// Once a day (local date), the daily missions are complete again and their reward waits.
    /// </summary>
    public void CheckDayReward()
    {
        // The invariant culture keeps the stored string comparable on any device culture, and
        // local time makes the day turn at local midnight.
        string today = DateTime.Now.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
        if (m_dayTime == today)
        {
            return;
        }
        m_dayTime = today;
        var list = XcSingleton<TableMgr>.Instance.misstionList;
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].type == eMISSTION_TYPE.day)
            {
                MisstionSaveData save = GetSaveData(list[i].index);
                // value at goal plus isReceive false makes the daily reward claimable again.
                save.value = list[i].goal;
                save.isReceive = false;
            }
        }
        Save();
    }

    /// <summary>
    /// A completed mission's reward is waiting.
    /// </summary>
    public bool IsCompleteMisstion()
    {
        // Walks the table rather than the saved list, so saved records with no table entry never
        // count.
        var list = XcSingleton<TableMgr>.Instance.misstionList;
        for (int i = 0; i < list.Count; i++)
        {
            MisstionSaveData save = GetSaveData(list[i].index);
            if (save.IsComplete() && save.isReceive == false)
            {
                return true;
            }
        }
        return false;
    }

    public override Dictionary<string, object> GetData()
    {
        List<object> list = new List<object>();
        for (int i = 0; i < m_misstionList.Count; i++)
        {
            Dictionary<string, object> item = new Dictionary<string, object>();
            item["index"] = m_misstionList[i].index;
            item["value"] = m_misstionList[i].value;
            item["isReceive"] = m_misstionList[i].isReceive;
            list.Add(item);
        }
        Dictionary<string, object> data = new Dictionary<string, object>();
        data["dayTime"] = m_dayTime;
        data["list"] = list;
        return data;
    }

    public override void SetData(Dictionary<string, object> _data)
    {
        // Init clears first, so a missing "dayTime" or "list" key leaves the empty defaults;
        // duplicate saved indexes merge into one record, with the last entry winning.
        Init();
        m_dayTime = GetString(_data, "dayTime", string.Empty);
        List<Dictionary<string, object>> list = GetList(_data, "list");
        for (int i = 0; i < list.Count; i++)
        {
            MisstionSaveData save = GetSaveData(GetInt(list[i], "index", 0));
            save.value = GetInt(list[i], "value", 0);
            save.isReceive = GetBool(list[i], "isReceive");
        }
    }
}
