using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The room scene's UI.
/// </summary>
public class UIRoomDlg : MonoSingletonBase<UIRoomDlg>
{
    public enum eSTATE
    {
        POPUP_CLOSE,
    }

    public Camera uiCamera;
    public UIInappShop inappShop;
    public UIUserListDlg userlist;
    public Button btnInappShop_inuser;
    public Button btnInappUser_inshop;
    public Color gold_have_color;
    public Color gold_hohave_color;
    public UIMsgBox msgbox;

    public void SetState(eSTATE _state)
    {
    }

    public void CloseCurtain()
    {
    }
}
