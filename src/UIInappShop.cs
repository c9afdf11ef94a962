/*
 * Switches the room shop between three pages (home, mushroom items and character items), and each
 * page closes the other two before opening. The close button hides the shop, hides two of
 * UIRoomDlg's shop buttons, sets UIRoomDlg's state to POPUP_CLOSE, closes its curtain and asks
 * GameInfoMgr to check saving.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The room's shop: the home list and the two shop-item lists, one page at a time.
/// </summary>
public class UIInappShop : MonoBehaviour
{
    public UIInappHomeList homeList;
    public UIRoomShopList roomShopList_mushroom;
    public UIRoomShopList roomShopList_char;

    public Button btnHome;
    public Button btnMushroom;
    public Button btnChar;
    public Button btnClose;

    /// <summary>
    /// Reads activeSelf, so the shop counts as open even while a parent object is inactive.
    /// </summary>
    public bool isOpen { get { return gameObject.activeSelf; } }

    /// <summary>
    /// Opening always shows the home page, whichever page was shown last.
    /// </summary>
    public void Open()
    {
        gameObject.SetActive(true);
        OpenHome();
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }

    void OpenHome()
    {
        roomShopList_mushroom.Close();
        roomShopList_char.Close();
        homeList.Open();
    }

    void OpenMushroom()
    {
        homeList.Close();
        roomShopList_char.Close();
        roomShopList_mushroom.Open();
    }

    void OpenChar()
    {
        homeList.Close();
        roomShopList_mushroom.Close();
        roomShopList_char.Open();
    }

    void OnClick_Close()
    {
        Close();
        MonoSingletonBase<UIRoomDlg>.instance.btnInappUser_inshop.gameObject.SetActive(false);
        MonoSingletonBase<UIRoomDlg>.instance.btnInappShop_inuser.gameObject.SetActive(false);
        MonoSingletonBase<UIRoomDlg>.instance.SetState(UIRoomDlg.eSTATE.POPUP_CLOSE);
        MonoSingletonBase<UIRoomDlg>.instance.CloseCurtain();
        XcSingleton<GameInfoMgr>.Instance.CheckSave();
    }

    void Awake()
    {
        AddButton(btnHome, OpenHome);
        AddButton(btnMushroom, OpenMushroom);
        AddButton(btnChar, OpenChar);
        AddButton(btnClose, OnClick_Close);
    }

    /// <summary>
    /// Each button gets the click sound first and its action second, since listeners run in the
    /// order they were added; a missing button is skipped.
    /// </summary>
    static void AddButton(Button _btn, UnityEngine.Events.UnityAction _call)
    {
        if (null != _btn)
        {
            _btn.onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
            _btn.onClick.AddListener(_call);
        }
    }
}
