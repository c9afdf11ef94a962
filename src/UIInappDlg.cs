/*
 * Dialog that opens every gold-purchase slot together with itself; its close button plays the
 * button sound and then closes it.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIInappDlg : UIBaseDlg {
    public UIInappHomeSlot_BuyGold[] slotList = null;

    public Button btnClose = null;

    public override void Open() {
        base.Open();
        for(int i = 0; i < slotList.Length; ++i) {
            slotList[i].Open();
        }
    }

    void Awake() {
        if(null != btnClose) {
            btnClose.onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
            btnClose.onClick.AddListener(Close);
        }
    }
}
