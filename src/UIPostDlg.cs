/*
 * Post dialog: opening it also opens the post list, and the close button plays a click sound, then
 * closes it.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPostDlg : UIBaseDlg
{
    public UIPostList postList;
    public Button btnClose;

    void Awake()
    {
        if (null != btnClose)
        {
            btnClose.onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
            btnClose.onClick.AddListener(Close);
        }
    }

    public override void Open()
    {
        base.Open();
        postList.Open();
    }
}
