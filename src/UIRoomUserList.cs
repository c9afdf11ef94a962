/*
 * Fills a vertical list with groups of up to four book entities and selects the first entity
 * shown. The first Open reads the entity table in key order and creates a group prefab for every
 * four collected records, plus one for the remainder. It then sizes the container and selects the
 * first item. Later Opens keep the groups and only call ResetData on each one. A click on any item
 * passes its record to the room dialog's user list.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIRoomUserList : UIList
{

    public void OnClickSlot(UIRoomUserItem _item)
    {
        MonoSingletonBase<UIRoomDlg>.instance.userlist.SetUserEntity( _item.entityrecord );
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }

    public override void Open()
    {
        gameObject.SetActive(true);

        if (m_itemList.Count > 0)
        {
            //--ResetData.
            for (int i = 0; i < m_itemList.Count; i++)
            {
                m_itemList[i].ResetData();
            }
        }
        else
        {
            List<EntityRecord> datalist = new List<EntityRecord>();

            #region   --EntityList.

            // SortedDictionary iterates by ascending key, so groups fill in entity-index order.
            SortedDictionary<int, EntityRecord>.Enumerator iter = XcSingleton<TableMgr>.Instance.entityTable.getRecordList.GetEnumerator();
            while (iter.MoveNext())
            {
                EntityRecord record = iter.Current.Value;
                if (record == null)
                {
                    continue;
                }

                if (record.isBook)
                {
                    datalist.Add(record);
                }

                // Checked after every record, so a group is emitted as soon as the fourth book
                // record is added. For example, 10 book records give groups of 4, 4 and 2.
                if (datalist.Count >= 4 )
                {
                    //--CreateEntityItemGroup.
                    CreateItem(datalist, OnClickSlot);
                    datalist.Clear();
                }
            }

            if (datalist.Count > 0)
            {
                // --CreateEntityItemGroup.
                CreateItem(datalist, OnClickSlot);
            }

            #endregion

            //--ResetList.
            ResetList();

            // Selects the first entity of the first group by default when the list is first built.
            OnClickSlot((m_itemList[0] as UIRoomUserItemGroup).itemList[0]);
        }
    }
    

    public void CreateItem(List<EntityRecord> _data, UIRoomUserItem.ClickEvent _onClickEvent)
    {
        GameObject obj = ResUtil.CreateGameObject("UI/UIRoomUserGroup", listAttackParent.transform);
        // If the prefab fails to load, that batch of records gets no group and is not retried.
        if (null == obj)
        {
            return;
        }

        //--ParseComponent.
        var userItemGroup = obj.GetComponent<UIRoomUserItemGroup>();
        userItemGroup.Open(_data, _onClickEvent);
        m_itemList.Add(userItemGroup);
    }


    public override void ResetList()
    {
        var tRect = attachParent.GetComponent<RectTransform>();
        if (null == tRect)
        {
            return;
        }

        // Total height is the item extent times the count, plus spacing between neighbours. For
        // example, with 3 groups of 100 and spacing 10 the height is 320.
        var height = width * m_itemList.Count + spacing * (m_itemList.Count - 1);

        if (minWidth > height)
        {
            height = minWidth;
        }

        tRect.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, height);

        var pos = new Vector3(0, 0);
        // Offsets the container down by half its overflow. With a height of 320 and a minimum of
        // 200, y becomes -60, and it is 0 whenever the minimum applies.
        pos.y = -(height - minWidth) * 0.5f;

        tRect.localPosition = pos;
    }
}
