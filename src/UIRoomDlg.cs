using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The room scene's UI: the room's buttons (shop, book, back to the lobby), the curtains drawn
/// while a popup is open, the shop (inappShop), the book (userlist) and the shortcut buttons
/// between them, the gold colours and the message box.
/// </summary>
public class UIRoomDlg : MonoSingletonBase<UIRoomDlg>
{
    public enum eSTATE
    {
        NONE,
        SHOP,
        USER,
        POPUP_CLOSE,
    }

    public Camera uiCamera;
    public Animation[] curtain;
    // The room's own buttons, hidden while a popup is open.
    public GameObject menu;
    public Button btnShop;
    public Button btnUser;
    public Button btnMain;
    public UIInappShop inappShop;
    public UIUserListDlg userlist;
    public Button btnInappShop_inuser;
    public Button btnInappUser_inshop;
    public Color gold_have_color = Color.white;
    public Color gold_hohave_color = Color.red;
    public UIMsgBox msgbox;

    /// <summary>
    /// POPUP_CLOSE: a popup has played its way out: it is put away and the room's buttons come back.
    /// </summary>
    public void SetState(eSTATE _state)
    {
        if (eSTATE.POPUP_CLOSE == _state)
        {
            if (userlist.isOpen)
            {
                userlist.Close();
            }
            if (null != menu)
            {
                menu.SetActive(true);
            }
            return;
        }

        if (null != menu)
        {
            menu.SetActive(eSTATE.NONE == _state);
        }
    }

    public void OpenCurtain()
    {
        for (int i = 0; i < curtain.Length; ++i)
        {
            curtain[i].CrossFade("in");
        }
    }

    public void CloseCurtain()
    {
        for (int i = 0; i < curtain.Length; ++i)
        {
            curtain[i].CrossFade("out");
        }
    }

    public void OpenShop()
    {
        if (userlist.isOpen)
        {
            userlist.Close();
        }
        else
        {
            OpenCurtain();
        }
        SetState(eSTATE.SHOP);
        inappShop.Open();
        btnInappUser_inshop.gameObject.SetActive(true);
        btnInappShop_inuser.gameObject.SetActive(false);
    }

    public void OpenUser()
    {
        if (inappShop.isOpen)
        {
            inappShop.Close();
        }
        else
        {
            OpenCurtain();
        }
        SetState(eSTATE.USER);
        userlist.Open();
    }

    void OnClick_Main()
    {
        GameBaseMgr.Instance.OpenMainScene();
    }

    public override void Awake()
    {
        base.Awake();

        if (null != btnShop)
        {
            btnShop.onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
            btnShop.onClick.AddListener(OpenShop);
        }
        if (null != btnUser)
        {
            btnUser.onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
            btnUser.onClick.AddListener(OpenUser);
        }
        if (null != btnMain)
        {
            btnMain.onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
            btnMain.onClick.AddListener(OnClick_Main);
        }
        if (null != btnInappShop_inuser)
        {
            btnInappShop_inuser.onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
            btnInappShop_inuser.onClick.AddListener(OpenShop);
            btnInappShop_inuser.gameObject.SetActive(false);
        }
        if (null != btnInappUser_inshop)
        {
            btnInappUser_inshop.onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
            btnInappUser_inshop.onClick.AddListener(OpenUser);
            btnInappUser_inshop.gameObject.SetActive(false);
        }

        UITutorialPopupDlg.Checking(transform, UITutorialPopupDlg.eSTATE.ROOM);
    }
}
