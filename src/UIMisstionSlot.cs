/*
 * Shows one mission record against its saved progress and pays out its reward on request. Open
 * stores the record, and ResetData redraws from the save data found by the record's index, so
 * ResetData does nothing until Open has run. OnClick_Receive checks that same save data again,
 * adds the reward to the game data, marks it received, saves both stores and redraws, which hides
 * the button and shows the complete image.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A mission of the missions dialog: its text, its progress, and the button that receives its
/// reward once it is complete.
/// </summary>
public class UIMisstionSlot : MonoBehaviour
{
    public Text textDest;
    public Text textCount;
    public Button btnReceive;
    public GameObject imgComplete;

    MisstionRecord m_record = null;

    public void Open(MisstionRecord _record)
    {
        m_record = _record;
        ResetData();
    }

    public void ResetData()
    {
        if (null == m_record)
        {
            return;
        }

        MisstionSaveData save = XcSingleton<GameInfoMgr>.Instance.misstionData.GetSaveData(m_record.index);
        textDest.text = m_record.GetText();
        // The progress shown is capped at the goal: a saved value of 12 against a goal of 10 reads
        // 10/10.
        textCount.text = string.Format("{0}/{1}", Math.Min(save.value, m_record.goal), m_record.goal);
        // The button shows only between completion and receipt; after receipt the complete image
        // takes its place.
        btnReceive.gameObject.SetActive(save.IsComplete() && !save.isReceive);
        imgComplete.SetActive(save.isReceive);
    }

    /// <summary>
    /// Gives the reward once, and saves.
    /// </summary>
    void OnClick_Receive()
    {
        MisstionSaveData save = XcSingleton<GameInfoMgr>.Instance.misstionData.GetSaveData(m_record.index);
        if (!save.IsComplete() || save.isReceive)
        {
            return;
        }

        GameDataManagement gameData = XcSingleton<GameInfoMgr>.Instance.gameData;
        // Any other reward type, such as user, adds nothing here, yet the mission is still marked
        // received below.
        switch (m_record.rewardType)
        {
            case eREWARD_TYPE.gold: gameData.AddGold(m_record.amount); break;
            case eREWARD_TYPE.seed: gameData.AddSeed(m_record.amount); break;
            case eREWARD_TYPE.find: gameData.AddSkill_find(m_record.amount); break;
            case eREWARD_TYPE.time: gameData.AddSkill_time(m_record.amount); break;
            case eREWARD_TYPE.trap: gameData.AddSkill_trap(m_record.amount); break;
        }
        save.isReceive = true;
        gameData.Save();
        XcSingleton<GameInfoMgr>.Instance.misstionData.Save();
        ResetData();
    }

    void Awake()
    {
        if (null != btnReceive)
        {
            // Listeners run in the order they were added, so the button sound plays before the
            // receive handler.
            btnReceive.onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
            btnReceive.onClick.AddListener(OnClick_Receive);
        }
    }
}
