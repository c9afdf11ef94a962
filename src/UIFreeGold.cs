/*
 * A button that opens a UIShowAdDlg and keeps its reference, so further clicks do nothing while
 * that reference is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIFreeGold : MonoBehaviour
{
    public Button btnClick;
    public UIShowAdDlg showDlg;

    void OnClick()
    {
        // Unity's null comparison also treats a destroyed dialog as null, so a new one can open
        // after the old one closes.
        if (null != showDlg)
            return;

        showDlg = UIShowAdDlg.OpenDlg();
    }

    void Awake()
    {
        if(null != btnClick)
        {
            btnClick.onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
            btnClick.onClick.AddListener(OnClick);
        }
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
