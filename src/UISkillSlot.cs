/*
 * Shows and spends the saved count of one skill type. getCount reads the matching counter from the
 * game data, and ResetData prints it and, once Open has set the owning dialog, colours it by
 * whether any are left. OnClick_Use requires a count above zero and running play, then asks Use to
 * act. Only when Use returns true does it take one from the counter, save and redraw.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A skill button with the player's count: find finds one target, time adds time, trap closes the
/// open traps. Each use spends one and is saved.
/// </summary>
public class UISkillSlot : MonoBehaviour
{
    public eREWARD_TYPE skillType;
    public Button btnClick;
    public Text textCount;
    /// <summary>
    /// Seconds the time skill adds through UIPlayTimer.AddTime.
    /// </summary>
    public float addTime = 10f;

    UISkillSlotDlg m_dlg;

    int getCount
    {
        get
        {
            GameDataManagement data = XcSingleton<GameInfoMgr>.Instance.gameData;
            if (skillType == eREWARD_TYPE.find)
                return data.getSkill_find;
            if (skillType == eREWARD_TYPE.time)
                return data.getSkill_time;
            if (skillType == eREWARD_TYPE.trap)
                return data.getSkill_trap;
            // Any other type, such as gold, reads 0, so its click handler returns at once.
            return 0;
        }
    }

    public void Open(UISkillSlotDlg _dlg)
    {
        m_dlg = _dlg;
        gameObject.SetActive(true);
        ResetData();
    }

    public void ResetData()
    {
        if (null == textCount)
            return;

        int count = getCount;
        textCount.text = count.ToString();
        if (null != m_dlg)
            textCount.color = 0 < count ? m_dlg.gold_have : m_dlg.gold_nohave;
    }

    void Awake()
    {
        if (null != btnClick)
        {
            btnClick.onClick.AddListener(OnClick_Use);
            btnClick.onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
        }
    }

    void OnClick_Use()
    {
        // The null check comes before isPlay, so outside a play scene the click does nothing.
        if (0 >= getCount || null == GameLogicMgr.instance || !GameLogicMgr.instance.isPlay)
            return;

        // A skill that has nothing to do is not spent.
        if (!Use())
            return;

        GameDataManagement data = XcSingleton<GameInfoMgr>.Instance.gameData;
        if (skillType == eREWARD_TYPE.find)
            data.AddSkill_find(-1);
        else if (skillType == eREWARD_TYPE.time)
            data.AddSkill_time(-1);
        else if (skillType == eREWARD_TYPE.trap)
            data.AddSkill_trap(-1);
        data.Save();
        ResetData();
    }

    /// <summary>
    /// False when the skill has nothing to do now (nothing to find, an untimed map, no trap open).
    /// </summary>
    bool Use()
    {
        UIPlayDlg dlg = UIPlayDlg.instance;
        if (skillType == eREWARD_TYPE.find)
        {
            // Only the first slot that IsFindEnable accepts is tried, and its SetFind result
            // decides whether the skill is spent; if no slot qualifies, the loop ends and Use
            // returns false.
            for (int i = 0; i < GameLogicMgr.instance.waveRightList.Count; ++i)
            {
                StageSlot slot = GameLogicMgr.instance.waveRightList[i];
                if (GameLogicMgr.instance.IsFindEnable(slot))
                    return slot.SetFind();
            }
        }
        else if (skillType == eREWARD_TYPE.time)
        {
            // If the timer object is inactive, no time is added and nothing is spent.
            if (!dlg.playTimer.gameObject.activeSelf)
                return false;
            dlg.playTimer.AddTime(addTime);
            return true;
        }
        else if (skillType == eREWARD_TYPE.trap)
        {
            if (!dlg.IsIceAction() && !dlg.IsLightAction() && !dlg.IsPoisonAction())
                return false;
            // All three trap actions are closed together, whichever of them were open.
            dlg.CloseIceAction();
            dlg.CloseLightAction();
            dlg.ClosePoisonAction();
            return true;
        }
        return false;
    }
}
