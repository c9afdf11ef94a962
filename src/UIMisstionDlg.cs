using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The missions: a slot per mission of the table with its progress; a completed one's reward is
/// received from its slot.
/// </summary>
public class UIMisstionDlg : UIBaseDlg
{
    public Transform slotRoot;
    public Button btnClose;

    List<UIMisstionSlot> m_slotList = new List<UIMisstionSlot>();

    /// <summary>
    /// The slots are made on the first open, then refreshed on every open.
    /// </summary>
    public override void Open()
    {
        base.Open();

        if (m_slotList.Count == 0)
        {
            List<MisstionRecord> list = XcSingleton<TableMgr>.Instance.misstionList;
            for (int i = 0; i < list.Count; i++)
            {
                GameObject obj = ResUtil.CreateGameObject("UI/UIMisstionSlot", slotRoot);
                if (null == obj)
                {
                    continue;
                }
                obj.name = "slot" + list[i].index;
                UIMisstionSlot slot = obj.GetComponent<UIMisstionSlot>();
                slot.Open(list[i]);
                m_slotList.Add(slot);
            }
        }

        for (int i = 0; i < m_slotList.Count; i++)
        {
            m_slotList[i].ResetData();
        }
    }

    public void OnClick_Close()
    {
        UIMainDlg.Instance.CloseCurtain();
        Close();
    }

    void Awake()
    {
        if (null != btnClose)
        {
            btnClose.onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
            btnClose.onClick.AddListener(OnClick_Close);
        }
    }
}
