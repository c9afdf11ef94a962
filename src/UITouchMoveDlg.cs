/*
 * Settings dialog with two groups of five toggles that choose move and rotate indices 0 to 4.
 * Toggle handlers change only the pending indices. Values go to ObscuredPrefs, and the input
 * manager is reset, only when close is clicked and something changed. Open and Start reload the
 * stored indices and sync the toggles.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class UITouchMoveDlg : UIBaseDlg
{
    public Toggle[] toggleMoveList;
    public Toggle[] toggleRotList;

    public Button btnClose;

    /// <summary>
    /// The default of 2 matches the default used when the prefs keys are missing.
    /// </summary>
    int m_moveIndex = 2;
    int m_rotIndex = 2;

    /// <summary>
    /// 이벤트.
    /// </summary>
    void OnChangeMove_1(bool _isOn)
    {
        // A toggle also fires when turned off; ignoring false keeps the index on whichever toggle
        // was turned on.
        if (_isOn == false)
            return;

        m_moveIndex = 0;
    }
    void OnChangeMove_2(bool _isOn)
    {
        if (_isOn == false)
            return;

        m_moveIndex = 1;
    }
    void OnChangeMove_3(bool _isOn)
    {
        if (_isOn == false)
            return;

        m_moveIndex = 2;
    }
    void OnChangeMove_4(bool _isOn)
    {
        if (_isOn == false)
            return;

        m_moveIndex = 3;
    }
    void OnChangeMove_5(bool _isOn)
    {
        if (_isOn == false)
            return;

        m_moveIndex = 4;
    }

    void OnChangeRot_1(bool _isOn)
    {
        if (_isOn == false)
            return;

        m_rotIndex = 0;
    }

    void OnChangeRot_2(bool _isOn)
    {
        if (_isOn == false)
            return;

        m_rotIndex = 1;
    }

    void OnChangeRot_3(bool _isOn)
    {
        if (_isOn == false)
            return;

        m_rotIndex = 2;
    }

    void OnChangeRot_4(bool _isOn)
    {
        if (_isOn == false)
            return;

        m_rotIndex = 3;
    }

    void OnChangeRot_5(bool _isOn)
    {
        if (_isOn == false)
            return;

        m_rotIndex = 4;
    }

    void OnClick_close()
    {
        Close();

        // Example: stored 2 and 2 with pending 2 and 2 returns without saving or resetting.
        int moveIndex = ObscuredPrefs.GetInt("movedelta", 2);
        int rotIndex = ObscuredPrefs.GetInt("rotDelta", 2);

        if (m_moveIndex == moveIndex && m_rotIndex == rotIndex)
            return;

        ObscuredPrefs.SetInt("movedelta", m_moveIndex);
        ObscuredPrefs.SetInt("rotDelta", m_rotIndex);
        ObscuredPrefs.Save();

        // Runs only after a changed value has been saved.
        InputActionMgr.instance.ResetDelta();
    }

    public override void Open()
    {
        base.Open();
        ResetData();
    }

    void ResetData()
    {
        m_moveIndex = ObscuredPrefs.GetInt("movedelta", 2);
        m_rotIndex = ObscuredPrefs.GetInt("rotDelta", 2);

        // Setting isOn raises onValueChanged, so the handlers from Awake run here; only the
        // matching toggle passes true, and that handler writes back the same index.
        for (int i = 0; i < toggleMoveList.Length; i++)
            toggleMoveList[i].isOn = m_moveIndex == i;

        for (int i = 0; i < toggleRotList.Length; i++)
            toggleRotList[i].isOn = m_rotIndex == i;
    }

    void Start()
    {
        ResetData();
    }

    void Awake()
    {
        // Assumes at least five toggles in each list, each paired with the handler for its own
        // index.
        toggleMoveList[0].onValueChanged.AddListener(OnChangeMove_1);
        toggleMoveList[1].onValueChanged.AddListener(OnChangeMove_2);
        toggleMoveList[2].onValueChanged.AddListener(OnChangeMove_3);
        toggleMoveList[3].onValueChanged.AddListener(OnChangeMove_4);
        toggleMoveList[4].onValueChanged.AddListener(OnChangeMove_5);

        toggleRotList[0].onValueChanged.AddListener(OnChangeRot_1);
        toggleRotList[1].onValueChanged.AddListener(OnChangeRot_2);
        toggleRotList[2].onValueChanged.AddListener(OnChangeRot_3);
        toggleRotList[3].onValueChanged.AddListener(OnChangeRot_4);
        toggleRotList[4].onValueChanged.AddListener(OnChangeRot_5);

        if (null != btnClose)
        {
            btnClose.onClick.AddListener(OnClick_close);
            btnClose.onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
        }
    }
}
