using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Bought shop items, one ShopSaveData per shop index with its level.
/// </summary>
public class ShopDataManagement : InfoManagement
{
    List<ShopSaveData> m_shopDataList = new List<ShopSaveData>();

    public override string getName
    {
        get { return "shopData"; }
    }

    public List<ShopSaveData> getShopDataList
    {
        get { return m_shopDataList; }
    }

    public override void Init()
    {
        m_shopDataList.Clear();
    }

    /// <summary>
    /// Buys the item at level 1 when it is in the table and not bought yet.
    /// </summary>
    public void AddBuyData(int _index)
    {
        if (null != GetBuyData(_index))
        {
            return;
        }
        ShopTable table = XcSingleton<TableMgr>.Instance.shopTable;
        if (null != table && null == table.GetRecord(_index))
        {
            Debug.LogError("ShopDataManagement::AddBuyData()[ no shop record ] : " + _index);
            return;
        }
        m_shopDataList.Add(new ShopSaveData(_index, 1));
        isNeedSave = true;
    }

    public ShopSaveData GetBuyData(int _index)
    {
        for (int i = 0; i < m_shopDataList.Count; i++)
        {
            if (m_shopDataList[i].index == _index)
            {
                return m_shopDataList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// The bought item shown as room model _index of that shape, or null.
    /// </summary>
    public ShopSaveData GetBuy_shape(eSHAPE_TYPE _shape, int _index)
    {
        for (int i = 0; i < m_shopDataList.Count; i++)
        {
            ShopRecord record = m_shopDataList[i].getRecord;
            if (null != record && record.shape_type == _shape && record.shape_index == _index)
            {
                return m_shopDataList[i];
            }
        }
        return null;
    }

    public bool IsBought_Index(eSHAPE_TYPE _shape, int _index)
    {
        return null != GetBuy_shape(_shape, _index);
    }

    public override Dictionary<string, object> GetData()
    {
        List<object> list = new List<object>();
        for (int i = 0; i < m_shopDataList.Count; i++)
        {
            Dictionary<string, object> item = new Dictionary<string, object>();
            item["index"] = m_shopDataList[i].index;
            item["level"] = m_shopDataList[i].level;
            list.Add(item);
        }
        Dictionary<string, object> data = new Dictionary<string, object>();
        data["list"] = list;
        return data;
    }

    public override void SetData(Dictionary<string, object> _data)
    {
        Init();
        // Items no longer in the table are dropped, so the bonus sums never meet a missing record.
        ShopTable table = XcSingleton<TableMgr>.Instance.shopTable;
        List<Dictionary<string, object>> list = GetList(_data, "list");
        for (int i = 0; i < list.Count; i++)
        {
            int index = GetInt(list[i], "index", 0);
            if (null != table && null == table.GetRecord(index))
            {
                continue;
            }
            m_shopDataList.Add(new ShopSaveData(index, GetInt(list[i], "level", 1)));
        }
    }
}
