/*
 * Gold purchase slot. rewardGold is a selector from 0 to 3 that picks both the price shown and the
 * store product bought. textMoney gets the gold amount from Define.GetRewardGold, and textGold
 * gets the store price.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIInappHomeSlot_BuyGold : UIInappHomeSlot {
    public Text textGold = null;
    public Text textMoney = null;
    public int rewardGold = 100;

    // -------------------------------------------------------------------
    // Base
    // -------------------------------------------------------------------
    void Start() {
        textMoney.text = MathUtil.GetGoldString( Define.GetRewardGold(rewardGold) );
        textGold.text = GetCost();
    }

    /// <summary>
    /// Selector values outside 0 to 3 give an empty price. With the default of 100, the price text
    /// is blank and OnClick_Enter buys nothing.
    /// </summary>
    string GetCost() {
        switch(rewardGold) {
            case 0:
                return InappMgr.Instance.GetCost( InappMgr.Instance.getGold_1 );
            case 1:
                return InappMgr.Instance.GetCost( InappMgr.Instance.getGold_2 );
            case 2:
                return InappMgr.Instance.GetCost( InappMgr.Instance.getGold_3 );
            case 3:
                return InappMgr.Instance.GetCost( InappMgr.Instance.getGold_4 );
            default:
                return string.Empty;
        }
    }

    public override void OnClick_Enter() {
        base.OnClick_Enter();

        switch(rewardGold) {
            case 0:
                InappMgr.Instance.BuyProductID( InappMgr.Instance.getGold_1 );
                break;

            case 1:
                InappMgr.Instance.BuyProductID( InappMgr.Instance.getGold_2 );
                break;

            case 2:
                InappMgr.Instance.BuyProductID( InappMgr.Instance.getGold_3 );
                break;

            case 3:
                InappMgr.Instance.BuyProductID( InappMgr.Instance.getGold_4 );
                break;
        }
    }
}
