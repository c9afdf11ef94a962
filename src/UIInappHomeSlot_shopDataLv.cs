/*
 * Wraps a UIRoomShopItem. Open passes it the shop table record at shopTableIdx, and ResetData
 * forwards the refresh to it when one is assigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIInappHomeSlot_shopDataLv : UIInappHomeSlot {
    public UIRoomShopItem shopItem = null;
    public int shopTableIdx = 1;

    // -------------------------------------------------------------------
    // Base
    // -------------------------------------------------------------------
    public override void Open() {
        base.Open();

        shopItem.Open( XcSingleton<TableMgr>.Instance.shopTable.GetRecord( shopTableIdx ) );
    }

    public override void ResetData() {
        base.ResetData();
        if(null != shopItem) {
            shopItem.ResetData();
        }
    }
}
