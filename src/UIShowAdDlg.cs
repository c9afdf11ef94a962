/*
 * Dialog prefab loaded from "UI/UIShowAdDlg": OpenDlg creates and activates it, the show button
 * requests a rewarded gold ad and destroys the dialog, and the close button only destroys it.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIShowAdDlg : MonoBehaviour
{
    public Button btnShow;

    public Button btnClose;

    public static UIShowAdDlg OpenDlg()
    {
        string dlgPath = "UI/UIShowAdDlg";
        GameObject obj = ResUtil.CreateGameObject(dlgPath);
        if (null == obj)
        {
            return null;
        }

        UIShowAdDlg dlg = obj.gameObject.GetComponent<UIShowAdDlg>();
        // A prefab without this component is destroyed and logged rather than left in the scene;
        // the caller gets null in both failure cases.
        if (null == dlg)
        {
            GameObject.Destroy(obj);
            Debug.LogError("UIShowAdDlg::OpenDlg()[null == UIShowAdDlg] : " + dlgPath);
            return null;
        }
        dlg.Open();

        return dlg;
    }

    public void Open()
    {
        gameObject.SetActive(true);
    }
    public void Close()
    {
        // Destroys rather than hides, so each OpenDlg makes a fresh instance and any held
        // reference then compares equal to null.
        GameObject.Destroy(gameObject);
    }

    /// <summary>
    /// A rewarded ad for Define's gold, then the dialog closes.
    /// </summary>
    void OnClick_Show()
    {
        AdMgr.Instance.ShowAds(eREWARD_TYPE.gold, XcSingleton<Define>.Instance.showAds_reward_gold);
        Close();
    }

    void Awake()
    {
        if (null != btnClose)
        {
            btnClose.onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
            btnClose.onClick.AddListener(Close);
        }

        if (null != btnShow)
        {
            btnShow.onClick.AddListener(OnClick_Show);
        }
    }
}
