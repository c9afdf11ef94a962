/*
 * Trades needGold gold for rewardSeed seeds, and behaves differently depending on which room
 * dialog singleton exists. Under UIRoomDlg, the cost text turns the "not enough" colour when gold
 * is short, and a click asks for confirmation in a message box before OnOkEvent runs. Under
 * UIStageRoomDlg, the button stays clickable: a click with too little gold opens the in-app
 * dialog, and otherwise the trade happens at once. OnOkEvent checks gold again, moves both
 * currencies, saves, and shows a result message.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIInappHomeSlot_ChangeSeed : UIInappHomeSlot {
    public Text textNeedGold = null;
    public Text textRewardSeed = null;

    public int needGold   = 10;
    public int rewardSeed = 100;

    // -------------------------------------------------------------------
    // Base
    // -------------------------------------------------------------------
    void Start() {
        // String table entry 11 is used as a format string whose placeholder receives the
        // formatted seed amount.
        textNeedGold.text = MathUtil.GetGoldString( needGold );
        textRewardSeed.text = string.Format(
            XcSingleton<TableMgr>.Instance.stringTable.GetText(11), MathUtil.GetGoldString(rewardSeed) );
    }

    public override void Open() {
        base.Open();
        ResetData();
    }

    /// <summary>
    /// The slot is disabled only when needGold exceeds current gold. An exact match counts as
    /// enough: needGold 10 with 10 gold stays enabled.
    /// </summary>
    public override void ResetData() {
        base.ResetData();
        if(needGold > XcSingleton<GameInfoMgr>.Instance.gameData.getGold) {
            SetDisable(true);
            return;
        }
        SetDisable(false);
    }

    /// <summary>
    /// In the stage room, the button is made interactable again after base.SetDisable. This way a
    /// click still reaches OnClick_Enter, which opens the purchase dialog when gold is short.
    /// </summary>
    public override void SetDisable( bool _is ) {
        base.SetDisable( _is );
        if(null != MonoSingletonBase<UIRoomDlg>.instance) {
            textNeedGold.color = _is ? MonoSingletonBase<UIRoomDlg>.instance.gold_hohave_color : MonoSingletonBase<UIRoomDlg>.instance.gold_have_color;
        } else if(null != MonoSingletonBase<UIStageRoomDlg>.instance) {
            btnClick.interactable = true;
        }
    }

    public override void OnClick_Enter() {
        base.OnClick_Enter();

        if(null != MonoSingletonBase<UIRoomDlg>.instance) {
            if(XcSingleton<GameInfoMgr>.Instance.gameData.getGold < needGold) {
                return;
            }

            // The box is stored on UIRoomDlg.msgbox. OK calls OnOkEvent, and cancel has no
            // callback.
            MonoSingletonBase<UIRoomDlg>.instance.msgbox = MonoSingletonBase<UIMsgBoxMgr>.instance.OpenMsgBox(
            string.Format(
            XcSingleton<TableMgr>.Instance.stringTable.GetText(21),
            needGold, rewardSeed),
            UIMsgBox.eBTN_TYPE.OK_CANCEL_BTN,
            UIMsgBoxMgr.eMSG_BOX_TYPE.normal,
            OnOkEvent, null, null
            );
        } else if(null != MonoSingletonBase<UIStageRoomDlg>.instance) {
            if(XcSingleton<GameInfoMgr>.Instance.gameData.getGold < needGold) {
                MonoSingletonBase<UIStageRoomDlg>.instance.inappDlg.Open();
                return;
            }
            OnOkEvent();
        }
    }

    /// <summary>
    /// Gold is checked again here because this runs later, from the confirmation box, as well as
    /// directly; a shortfall at that point does nothing.
    /// </summary>
    public void OnOkEvent() {
        if(XcSingleton<GameInfoMgr>.Instance.gameData.getGold < needGold) {
            return;
        }

        // Gold is lowered by adding a negative amount, seeds are added, and the data is saved
        // before any UI refresh or message.
        XcSingleton<GameInfoMgr>.Instance.gameData.AddGold( -needGold );
        XcSingleton<GameInfoMgr>.Instance.gameData.AddSeed( rewardSeed );

        XcSingleton<GameInfoMgr>.Instance.gameData.Save();

        if(null != MonoSingletonBase<UIRoomDlg>.instance) {

            // Refreshes the room dialog's home list after the gold change.
            MonoSingletonBase<UIRoomDlg>.instance.inappShop.homeList.ResetData();

            MonoSingletonBase<UIRoomDlg>.instance.msgbox = MonoSingletonBase<UIMsgBoxMgr>.instance.OpenMsgBox(
                string.Format(
                XcSingleton<TableMgr>.Instance.stringTable.GetText(19),
                rewardSeed),
                UIMsgBox.eBTN_TYPE.OK_BTN,
                UIMsgBoxMgr.eMSG_BOX_TYPE.normal,
                null, null, null
                );
        } else if(null != MonoSingletonBase<UIStageRoomDlg>.instance) {
            MonoSingletonBase<UIStageRoomDlg>.instance.msgbox = MonoSingletonBase<UIMsgBoxMgr>.instance.OpenMsgBox(
                string.Format( 
                XcSingleton<TableMgr>.Instance.stringTable.GetText(19),
                rewardSeed ),
                UIMsgBox.eBTN_TYPE.OK_BTN,
                UIMsgBoxMgr.eMSG_BOX_TYPE.normal,
                null, null, null
                );
        }
    }
}
