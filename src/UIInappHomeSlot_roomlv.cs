/*
 * Room-level slot. Its click and refresh add nothing to the base class. SetDisable tints the
 * needed-seed text from UIRoomDlg colours, so that singleton must exist when SetDisable runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIInappHomeSlot_roomlv : UIInappHomeSlot {
    public Text textRoomlv = null;
    public Text textUsercount = null;
    public Text textNextRoomLv = null;
    public Text textNeedSeed = null;

    public override void OnClick_Enter() {
        base.OnClick_Enter();
    }

    public override void Open() {
        base.Open();
        ResetData();
    }

    public override void SetDisable(bool _is) {
        base.SetDisable(_is);
        textNeedSeed.color = _is ? MonoSingletonBase<UIRoomDlg>.instance.gold_hohave_color : MonoSingletonBase<UIRoomDlg>.instance.gold_have_color;
    }

    public override void ResetData() {
    }
}
