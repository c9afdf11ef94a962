/*
 * Shows one BugData and lets the master tool delete it. The delete request shared on UIMasterTool
 * is filled with the tool's id and pass fields and this report's BugID, then sent as a coroutine
 * on this slot.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A row of the master tool's bug list: the report's fields, and a button that deletes it with the
/// tool's id and pass.
/// </summary>
public class UIBugSlot : UIListItem
{
    public Text textType;
    public Text textUUID;
    public Text textEmail;
    public Text textDest;
    public Text textDate;
    public Button btnDelete;

    BugData m_data = null;

    public void Open(BugData _data)
    {
        m_data = _data;
        ResetData();
    }

    /// <summary>
    /// Compares the given number with the report's BugID, and gives false before Open has supplied
    /// a report.
    /// </summary>
    public override bool IsSame(int _index)
    {
        return null != m_data && m_data.BugID == _index;
    }

    public override void ResetData()
    {
        // A slot that was never opened keeps its texts unchanged.
        if (null == m_data)
            return;

        if (null != textType)
            textType.text = m_data.BugType.ToString();
        if (null != textUUID)
            textUUID.text = m_data.UUID;
        if (null != textEmail)
            textEmail.text = m_data.email;
        if (null != textDest)
            textDest.text = m_data.dest;
        if (null != textDate)
            textDate.text = m_data.date;
    }

    void OnClick_Delete()
    {
        if (null == m_data || null == UIMasterTool.instance)
            return;
        // A click while the shared delete request is connecting is ignored, so its fields are not
        // overwritten during a send.
        if (UIMasterTool.instance.bugDelete.isConnecting)
            return;

        UIMsgBoxMgr.instance.OpenLoading();
        UIMasterTool.instance.bugDelete.id = UIMasterTool.instance.id.text;
        UIMasterTool.instance.bugDelete.pass = UIMasterTool.instance.pass.text;
        UIMasterTool.instance.bugDelete.BugID = m_data.BugID;
        // The coroutine runs on this slot, so it stops if the slot's object is deactivated or
        // destroyed.
        StartCoroutine(UIMasterTool.instance.bugDelete.Send());
    }

    void Awake()
    {
        if (null != btnDelete)
        {
            btnDelete.onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
            btnDelete.onClick.AddListener(OnClick_Delete);
        }
    }
}
