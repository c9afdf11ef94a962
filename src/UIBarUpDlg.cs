using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Moves the ad bar up: the toggle is kept in ObscuredPrefs "bar", which UIAds reads.
/// </summary>
public class UIBarUpDlg : UIBaseDlg
{
    public Toggle toggleBarUp;
    public Button btnClose;

    public override void Open()
    {
        base.Open();
        if (null != toggleBarUp)
        {
            toggleBarUp.isOn = ObscuredPrefs.GetBool("bar", false);
        }
    }

    void OnChange_BarUp(bool _isOn)
    {
        ObscuredPrefs.SetBool("bar", _isOn);
        ObscuredPrefs.Save();
    }

    void Awake()
    {
        if (null != toggleBarUp)
        {
            toggleBarUp.onValueChanged.AddListener(OnChange_BarUp);
        }
        if (null != btnClose)
        {
            btnClose.onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
            btnClose.onClick.AddListener(Close);
        }
    }
}
