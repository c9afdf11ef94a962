/*
 * One-time event product slot tied to a shop table row. Open looks up the record for shopIndex and
 * caches it, then ResetData checks whether shop data holds a purchase for that record. A purchase
 * shows the complete marker and hides the buy button; otherwise the reverse. ResetData also fills
 * the icon, description and price. buyValue 1 or 2 selects the event product for both the price
 * and the purchase.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIInappHomeSlot_event : UIInappHomeSlot {
    public int shopIndex = 0;
    public Image icon = null; 

    public Text textDest = null;
    public Text textMoney = null;

    public GameObject imgComplete = null;

    /// <summary>
    /// Cached after the first successful lookup; a null lookup is tried again on the next Open.
    /// </summary>
    ShopRecord m_shopRecord = null;
    ShopSaveData m_saveData = null;

    // -------------------------------------------------------------------
    // Base
    // -------------------------------------------------------------------
    public override void Open() {
        base.Open();

        if(null == m_shopRecord) {
            m_shopRecord = XcSingleton<TableMgr>.Instance.shopTable.GetRecord( shopIndex );
        }

        ResetData();
    }

    public override void ResetData() {
        base.ResetData();
        if(null == m_shopRecord ) {
            return;
        }

        m_saveData = XcSingleton<GameInfoMgr>.Instance.shopData.GetBuyData( m_shopRecord.index );
        if( null == m_saveData) {
            btnClick.gameObject.SetActive( true );
            imgComplete.SetActive( false );
        } else {
            btnClick.gameObject.SetActive( false );
            imgComplete.SetActive( true );
        }

        icon.sprite = ResUtil.LoadSprite( m_shopRecord.icon );
        textDest.text = m_shopRecord.GetDest(0);

        // For a buyValue other than 1 or 2, the price text keeps whatever it showed before, and a
        // click buys nothing.
        switch(m_shopRecord.buyValue) {
            case 1:
                textMoney.text = InappMgr.Instance.GetCost( InappMgr.Instance.getEvent_1 );
                break;
            case 2:
                textMoney.text = InappMgr.Instance.GetCost( InappMgr.Instance.getEvent_2 );
                break;
        }
    }

    // -------------------------------------------------------------------
    // Mono
    // -------------------------------------------------------------------
    void Start() {
    }

    public override void OnClick_Enter() {
        base.OnClick_Enter();
        switch(m_shopRecord.buyValue) {
            case 1:
                InappMgr.Instance.BuyProductID( InappMgr.Instance.getEvent_1 );
                break;
            case 2:
                InappMgr.Instance.BuyProductID( InappMgr.Instance.getEvent_2 );
                break;
        }
    }
}
