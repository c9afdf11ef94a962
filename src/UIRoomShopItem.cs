/*
 * A row in the room shop list that shows one ShopRecord and handles buying it. Open binds the
 * record, sets the icon and resets both success tweens, then calls ResetData. ResetData reads the
 * saved buy level from GameInfoMgr.shopData and picks one of four display states: locked, not
 * bought, max level or upgradeable. ResetCost enables the buttons and colors the cost texts by
 * what the player can afford. The buy handlers, bound in Awake, spend gold or seeds, record the
 * purchase or level, save, update the room model and refresh the shop lists through the UIRoomDlg
 * singleton.
 */
using UnityEngine;
using UnityEngine.UI;
using uTools;

public class UIRoomShopItem : UIListItem {
    public Image imgIcon;

    public Text textDest;
    public Text textName;

    public Button btnBuy_open;
    public Text textCost_open;

    public Button btnBuy_lv;
    public Text textCost_lv;
    public Text textLevel_lv;

    public Text textLock;
    //  배치중 잠금 이미지
    public GameObject imgLock;

    public GameObject[] imgGold;
    public GameObject[] imgSeed;
    public GameObject maxLv;

    public uTweenScale succLevelup;
    public uTweenScale succOpen;

    /// <summary>
    /// Set by Open; while it is null, ResetData, ResetCost and OnBuy_Lv return without doing
    /// anything.
    /// </summary>
    public ShopRecord m_record;

    public void Open(ShopRecord _record) {
        m_record = _record;
        if (m_record == null) {
            return;
        }

        // Icon names of length 0 or 1 hide the icon.
        if (null != imgIcon && m_record.icon.Length > 1) {
            imgIcon.gameObject.SetActive(true);
            imgIcon.sprite = ResUtil.LoadSprite(m_record.icon);
        }
        else if (null != imgIcon) {
            imgIcon.gameObject.SetActive(false);
        }
        
        // Both success tweens start disabled, and the buy handlers later call ResetPosition on
        // them after a purchase or level-up succeeds.
        if (null != succLevelup) {
            succLevelup.enabled = false;
        }

        if (null != succOpen) {
            succOpen.enabled = false;
        }
        
        ResetData();
    }

    public override void ResetData() {
        if (m_record == null) {
            return;
        }

        //  구매 여부
        ShopSaveData buyData = GameInfoMgr.Instance.shopData.GetBuyData(m_record.index);
        // A missing save entry counts as level 0, which means not bought yet; every later check in
        // this method uses this value.
        int buyLevel = 0;
        if (buyData != null) {
            buyLevel = buyData.level;
        }
        
        //  잠금
        bool isLock = m_record.IsLock(buyLevel);

        // Exactly one of the two buy buttons is active: the level button once the item is owned
        // (level 1 or more), and the open button before that.
        btnBuy_lv.gameObject.SetActive(buyLevel > 0);
        btnBuy_open.gameObject.SetActive(buyLevel <= 0);
        imgLock.SetActive(isLock);
        // The max marker appears once the level reaches maxLv; with maxLv 5 it shows at level 5.
        maxLv.SetActive(buyLevel >= m_record.maxLv);
        // The currency icons follow buyType, so a buyType other than gold or seed hides both sets.
        for (int i = 0; i < imgGold.Length; ++i) {
            imgGold[i].SetActive(m_record.buyType == eBUY_TYPE.gold);
        }

        for (int i = 0; i < imgSeed.Length; ++i) {
            imgSeed[i].SetActive(m_record.buyType == eBUY_TYPE.seed);
        }
        //  표시
        if (null != textDest) {
            textDest.text = m_record.GetDest(buyLevel);
        }

        if (null != textName) {
            textName.text = m_record.GetName();
        }

        // Lock is checked first and wins over the other states. When the item is locked, the cost
        // texts and button interactability are not touched here.
        if (isLock) {
            if (null != textLock) {
                // String table entry 13 is a format string that receives the record's lock level.
                textLock.text = string.Format(TableMgr.Instance.stringTable.GetText(13), m_record.locklevel);
            }
        }
        else if (buyLevel <= 0) {
            //  구매 되지 않음.
            textCost_open.text = MathUtil.GetGoldString(m_record.GetNeed(buyLevel));
            // ResetCost sets interactable and color on both buttons, so the open button shows
            // whether the player can afford it.
            ResetCost();
        }
        else if (buyLevel >= m_record.maxLv) {
            //  최대 업그레이드
            textLevel_lv.text = string.Format("{0}/{1}", buyData.level, buyData.getRecord.maxLv);
            // At max level this hides the currency icons that the buyType loops above turned on,
            // and clears the cost.
            for (int i = 0; i < imgGold.Length; ++i) {
                imgGold[i].SetActive(false);
            }

            for (int i = 0; i < imgSeed.Length; ++i) {
                imgSeed[i].SetActive(false);
            }
            textCost_lv.text = string.Empty;
        }
        else {
            textLevel_lv.text = string.Format("{0}/{1}", buyData.level, buyData.getRecord.maxLv);
            // The upgrade cost comes from buyData.GetNeedGold for both currencies, the same value
            // OnBuy_Lv charges.
            textCost_lv.text = MathUtil.GetGoldString(buyData.GetNeedGold());
            ResetCost();
        }
    }

    /// <summary>
    /// Compares the current gold or seed balance with m_record.GetNeed at the saved level. Any
    /// other buyType leaves isBuy false, which disables both buttons.
    /// </summary>
    public void ResetCost() {
        if (m_record == null) {
            return;
        }

        //  구매 여부
        ShopSaveData buyData = GameInfoMgr.Instance.shopData.GetBuyData(m_record.index);
        int buyLevel = 0;
        if (buyData != null) {
            buyLevel = buyData.level;
        }

        bool isBuy = false;
        //  골드 조사.
        if (m_record.buyType == eBUY_TYPE.gold) {
            if (GameInfoMgr.Instance.gameData.getGold >= m_record.GetNeed(buyLevel)) {
                isBuy = true;
            }
        }
        else if (m_record.buyType == eBUY_TYPE.seed) {
            if (GameInfoMgr.Instance.gameData.getSeed >= m_record.GetNeed(buyLevel)) {
                isBuy = true;
            }
        }
        
        // Both buttons and both cost texts are set together whichever one is visible, and the
        // colors come from the UIRoomDlg singleton, so that dialog must exist.
        if (!isBuy) {
            btnBuy_lv.interactable = false;
            textCost_lv.color = MonoSingletonBase<UIRoomDlg>.instance.gold_hohave_color;
            btnBuy_open.interactable = false;
            textCost_open.color = MonoSingletonBase<UIRoomDlg>.instance.gold_hohave_color;
        } else {
            btnBuy_lv.interactable = true;
            textCost_lv.color = MonoSingletonBase<UIRoomDlg>.instance.gold_have_color;
            btnBuy_open.interactable = true;
            textCost_open.color = MonoSingletonBase<UIRoomDlg>.instance.gold_have_color;
        }

    }

    /// <summary>
    /// First purchase. The stage group level is captured before spending so that a rise caused by
    /// this purchase can be detected afterwards.
    /// </summary>
    void OnBuy_open() {
        ShopSaveData buyData = GameInfoMgr.Instance.shopData.GetBuyData(m_record.index);
        int maxStageLevel = GameInfoMgr.Instance.GetStageGroupLevel();

        //  구매 여부
        int buyLevel = 0;
        if (buyData != null) {
            buyLevel = buyData.level;
        }

        //  골드 조사.
        if (m_record.buyType == eBUY_TYPE.seed) {
            if (GameInfoMgr.Instance.gameData.getSeed < m_record.GetNeed(buyLevel)) {
                // When the player is short of seeds, it shows string 18 (for gold, string 3),
                // keeps the box on UIRoomDlg.msgbox and returns before any currency or data
                // changes.
                MonoSingletonBase<UIRoomDlg>.instance.msgbox = MonoSingletonBase<UIMsgBoxMgr>.instance.OpenMsgBox(
                    TableMgr.Instance.stringTable.GetText(18),
                    UIMsgBox.eBTN_TYPE.OK_BTN,
                    UIMsgBoxMgr.eMSG_BOX_TYPE.normal,
                    null,
                    null,
                    null
                );
                return;
            }
            GameInfoMgr.Instance.gameData.AddSeed(-m_record.GetNeed(buyLevel));
            GameInfoMgr.Instance.shopData.AddBuyData(m_record.index);


        }
        else if (m_record.buyType == eBUY_TYPE.gold) {
            if (GameInfoMgr.Instance.gameData.getGold < m_record.GetNeed(buyLevel)) {
                MonoSingletonBase<UIRoomDlg>.instance.msgbox = MonoSingletonBase<UIMsgBoxMgr>.instance.OpenMsgBox(
                    TableMgr.Instance.stringTable.GetText(3),
                    UIMsgBox.eBTN_TYPE.OK_BTN,
                    UIMsgBoxMgr.eMSG_BOX_TYPE.normal,
                    null,
                    null,
                    null
                );
                return;
            }
            GameInfoMgr.Instance.gameData.AddGold(-m_record.GetNeed(buyLevel));
            GameInfoMgr.Instance.shopData.AddBuyData(m_record.index);
        }

        //  상품 정보 갱신.
        if (m_record.shop_type == eSHOP_TYPE.MUSHROOM) {
            //  버섯 보유.
            GameInfoMgr.Instance.misstionData.CheckMisstion(eMISSTION_TYPE.have_mushroom);
            //  버섯 총 레벨.
            GameInfoMgr.Instance.misstionData.CheckMisstion(eMISSTION_TYPE.mushroom_total_lv);
        }else if (m_record.shop_type == eSHOP_TYPE.CHAR) {
            //  유저 총 레벨.
            GameInfoMgr.Instance.misstionData.CheckMisstion(eMISSTION_TYPE.user_total_lv);
        }

        // A newly bought item always shows its level 1 model.
        MonoSingletonBase<RoomStageMgr>.instance.SetLookModel(m_record.shape_type, m_record.shape_index, 1);
        // Refreshes the home list and the list matching this record's shop type so that every row
        // re-reads balances and levels after the spend.
        MonoSingletonBase<UIRoomDlg>.instance.inappShop.homeList.ResetData();
        ResetShopType();
        //  다음 레벨의 그룹에 진입했을 때.
        if (maxStageLevel < GameInfoMgr.Instance.GetStageGroupLevel()) {
            //  클라우드에 저장할지 물어보기.
            if (HttpMgr.Instance.isInit) {
                System.Text.StringBuilder strbuilder = new System.Text.StringBuilder();
                //  저장.
                strbuilder.Append(TableMgr.Instance.stringTable.GetText(24));
                strbuilder.Append(TableMgr.Instance.stringTable.GetText(45));
                MonoSingletonBase<UIMsgBoxMgr>.instance.OpenMsgBox(
                    strbuilder.ToString(),
                    UIMsgBox.eBTN_TYPE.OK_CANCEL_BTN,
                    UIMsgBoxMgr.eMSG_BOX_TYPE.normal,
                    OnEventSave,
                    null,
                    null
                );
            }
            else {
                MonoSingletonBase<UIMsgBoxMgr>.instance.OpenMsgBox(
                    TableMgr.Instance.stringTable.GetText(24),
                    UIMsgBox.eBTN_TYPE.OK_BTN,
                    UIMsgBoxMgr.eMSG_BOX_TYPE.normal,
                    null,
                    null,
                    null
                );
            }
        }


        // These saves run after the prompt opens and do not wait for the user's answer.
        GameInfoMgr.Instance.gameData.Save();
        GameInfoMgr.Instance.shopData.Save();

        if (null != succOpen) {
            succOpen.ResetPosition();
        }
    }

    /// <summary>
    /// OK callback of the stage-group prompt. It shows the loading overlay, then sends the
    /// saveGameData request.
    /// </summary>
    public void OnEventSave() {
        MonoSingletonBase<UIMsgBoxMgr>.instance.OpenLoading();
        HttpMgr.Instance.SendHttp(HttpMgr.Instance.saveGameData);
    }

    /// <summary>
    /// Level-up. It returns silently, with no message box, when there is no record, the item is not
    /// owned, the item is already at maxLv, or the balance is too low.
    /// </summary>
    void OnBuy_Lv() {
        if (m_record == null) {
            return;
        }

        //  구매 여부
        ShopSaveData buyData = GameInfoMgr.Instance.shopData.GetBuyData(m_record.index);
        if (buyData == null) {
            return;
        }

        if (buyData.level >= m_record.maxLv) {
            return;
        }

        if (m_record.buyType == eBUY_TYPE.gold) {
            if (GameInfoMgr.Instance.gameData.getGold < buyData.GetNeedGold()) {
                return;
            }

            GameInfoMgr.Instance.gameData.AddGold(-buyData.GetNeedGold());
        }
        else if (m_record.buyType == eBUY_TYPE.seed) {
            if (GameInfoMgr.Instance.gameData.getSeed < buyData.GetNeedGold()) {
                return;
            }

            GameInfoMgr.Instance.gameData.AddSeed(-buyData.GetNeedGold());
        }
        // The level is raised on buyData only after the currency is deducted and before both
        // saves.
        buyData.level++;

        GameInfoMgr.Instance.gameData.Save();
        GameInfoMgr.Instance.shopData.Save();
        
        // The lists are refreshed before the model update, so rows see the new level and balance.
        MonoSingletonBase<UIRoomDlg>.instance.inappShop.homeList.ResetData();
        ResetShopType();

        MonoSingletonBase<RoomStageMgr>.instance.SetLookModel(m_record.shape_type, m_record.shape_index, buyData.level);

        // Reaching max here triggers CloudMgr.BuyShopData; with maxLv 4, going from level 3 to 4
        // calls it.
        if (buyData.level >= m_record.maxLv) {
            CloudMgr.Instance.BuyShopData();
        }

        if (null != succLevelup) {
            succLevelup.ResetPosition();
        }
    }

    /// <summary>
    /// Refreshes only the list that matches the record's shop type; other types refresh nothing.
    /// </summary>
    public void ResetShopType() {
        switch (m_record.shop_type) {
        case eSHOP_TYPE.MUSHROOM:
            MonoSingletonBase<UIRoomDlg>.instance.inappShop.roomShopList_mushroom.ResetData();
            break;
        case eSHOP_TYPE.CHAR:
            MonoSingletonBase<UIRoomDlg>.instance.inappShop.roomShopList_char.ResetData();
            break;
        }
    }
    void Awake() {
        if (null != btnBuy_lv) {
            // UnityEvent listeners run in the order they were added, so the button sound plays
            // before the buy handler.
            btnBuy_lv.onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
            btnBuy_lv.onClick.AddListener(OnBuy_Lv);
        }

        if (null != btnBuy_open) {
            btnBuy_open.onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
            btnBuy_open.onClick.AddListener(OnBuy_open);
        }
    }
}
