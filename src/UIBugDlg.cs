/*
 * Collects a bug report. The toggles act as a single-choice group whose position becomes the type,
 * and Send copies the type, text and address into the shared bugAdd request, shows the loading
 * overlay, sends the request and closes.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Bug report form: a type (one of the toggles), the text and an e-mail address, sent to the
/// server with the loading overlay.
/// </summary>
public class UIBugDlg : UIBaseDlg
{
    public Toggle[] toggleType;
    public InputField inputDest;
    public InputField inputEmail;
    public Button btnSend;
    public Button btnClose;

    int m_type = 0;

    void OnClick_Type(int _type, bool _isOn)
    {
        // Only a toggle turning on changes the type, so the off events raised below while clearing
        // the others are ignored.
        if (!_isOn)
            return;

        m_type = _type;
        for (int i = 0; i < toggleType.Length; ++i)
        {
            if (i != _type)
                toggleType[i].isOn = false;
        }
    }

    void OnClick_Send()
    {
        // While a request is in flight the click does nothing and the dialog stays open.
        if (HttpMgr.Instance.isConnecting)
            return;

        HttpMgr.Instance.bugAdd.BugType = m_type;
        HttpMgr.Instance.bugAdd.dest = inputDest.text;
        HttpMgr.Instance.bugAdd.email = inputEmail.text;

        UIMsgBoxMgr.instance.OpenLoading();
        HttpMgr.Instance.SendHttp(HttpMgr.Instance.bugAdd);
        Close();
    }

    void Awake()
    {
        for (int i = 0; null != toggleType && i < toggleType.Length; ++i)
        {
            // Copying i gives each listener its own index, because a lambda capturing the for-loop
            // variable would see its final value.
            int type = i;
            toggleType[i].onValueChanged.AddListener((bool _isOn) => OnClick_Type(type, _isOn));
        }
        if (null != btnSend)
        {
            btnSend.onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
            btnSend.onClick.AddListener(OnClick_Send);
        }
        if (null != btnClose)
        {
            btnClose.onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
            btnClose.onClick.AddListener(Close);
        }
    }
}
