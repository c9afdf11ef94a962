using UnityEngine;

/// <summary>
/// A shop page: a UIRoomShopItem row (prefab UI/UIRoomShopItem, named item + shop index) for each
/// shop table item of shopType, made on the first Open.
/// </summary>
public class UIRoomShopList : UIList
{
    public eSHOP_TYPE shopType;

    public override void Open()
    {
        gameObject.SetActive(true);

        if (m_itemList.Count > 0)
        {
            ResetData();
            return;
        }

        foreach (ShopRecord record in XcSingleton<TableMgr>.Instance.shopTable.getRecordList)
        {
            if (null == record || record.shop_type != shopType)
            {
                continue;
            }

            GameObject obj = ResUtil.CreateGameObject("UI/UIRoomShopItem", listAttackParent.transform);
            if (null == obj)
            {
                continue;
            }
            obj.name = "item" + record.index;

            UIRoomShopItem item = obj.GetComponent<UIRoomShopItem>();
            item.Open(record);
            m_itemList.Add(item);
        }
        ResetList();
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }

    public void ResetData()
    {
        for (int i = 0; i < m_itemList.Count; ++i)
        {
            m_itemList[i].ResetData();
        }
    }
}
