/*
 * Ad slot. A click shows a rewarded ad for gold when rewardType is gold, and for seeds for any
 * other rewardType, each with its reward amount from Define.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIInappHomeSlot_ads : UIInappHomeSlot {
    public eREWARD_TYPE rewardType;

    // -------------------------------------------------------------------
    // base
    // -------------------------------------------------------------------
    public override void OnClick_Enter() {
        base.OnClick_Enter();
        if(rewardType == eREWARD_TYPE.gold) {
            AdMgr.Instance.ShowAds( eREWARD_TYPE.gold, XcSingleton<Define>.Instance.showAds_reward_gold );
            return;
        }
        AdMgr.Instance.ShowAds( eREWARD_TYPE.seed, XcSingleton<Define>.Instance.showAds_reward_seed );
    }
}
