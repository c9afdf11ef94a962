using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Coupon form: the code typed is checked against the server's current coupon, which grants its
/// gold once.
/// </summary>
public class UICouponDlg : UIBaseDlg
{
    public InputField inputCoupon;
    public Button btnOk;
    public Button btnClose;

    void OnClick_Ok()
    {
        if (HttpMgr.Instance.isConnecting)
            return;

        // A code already used (or none typed) fails as a wrong one does.
        if (inputCoupon.text == XcSingleton<GameInfoMgr>.Instance.gameData.coupon)
        {
            MonoSingletonBase<UIMsgBoxMgr>.instance.OpenMsgBox("COUPON FAILED", UIMsgBox.eBTN_TYPE.OK_BTN, UIMsgBoxMgr.eMSG_BOX_TYPE.normal);
            return;
        }

        HttpMgr.Instance.coupon.coupon = inputCoupon.text;
        UIMsgBoxMgr.instance.OpenLoading();
        HttpMgr.Instance.SendHttp(HttpMgr.Instance.coupon);
    }

    void Awake()
    {
        if (null != btnOk)
        {
            btnOk.onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
            btnOk.onClick.AddListener(OnClick_Ok);
        }
        if (null != btnClose)
        {
            btnClose.onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
            btnClose.onClick.AddListener(Close);
        }
    }
}
