/*
 * Fills a fixed row of user item slots: slot i shows list entry i with the shared click callback,
 * and slots past the list's end are closed.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIRoomUserItemGroup : UIListItem {
    public UIRoomUserItem[] itemList;

    public void Open(List<EntityRecord> _dataList, UIRoomUserItem.ClickEvent _event) {
        for (int i = 0; i < itemList.Length; ++i) {
            if (i >= _dataList.Count) {
                itemList[i].Close();
                continue;
            }

            itemList[i].Open(_dataList[i], _event);
        }
    }


}
