/*
 * A dialog that opens each slot in slotList every time it opens. Its close button, when assigned,
 * plays the button sound and then closes.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIChangeDlg : UIBaseDlg
{
    public UIInappHomeSlot_ChangeSeed[] slotList;
    public Button btnClose;

    public override void Open() {
        base.Open();

        for (int i = 0; i < slotList.Length; ++i)
        {
            slotList[i].Open();
        }
    }

    void Awake() {

        if (null != btnClose)
        {
            // The sound listener is added before Close, so the click sound starts before the
            // dialog closes.
            btnClose.onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
            btnClose.onClick.AddListener(Close);
        }
    }
}
