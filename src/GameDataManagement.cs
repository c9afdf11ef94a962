/*
 * Holds the player's currency, progress and settings, and converts them to and from a key/value
 * dictionary for saving. Each Add and Set method sets isNeedSave so the owner knows to write. Init
 * sets the starting values and runs both in the constructor and at the top of SetData. Any key
 * absent from saved data therefore falls back to those starting values.
 */
using System;
using System.Collections.Generic;
using GameDefine;
using UnityEngine;

/// <summary>
/// The player: gold, seed, language, next stage room stage, skill counts, the last claimed event
/// window, the coupon used and the tutorial reward.
/// </summary>
public class GameDataManagement : InfoManagement
{
    /// <summary>
    /// Starting balances are used by Init, so they also apply when a load lacks gold or seed.
    /// </summary>
    const long START_GOLD = 30;
    const long START_SEED = 50;

    long m_gold;
    long m_seed;
    SystemLanguage m_language;
    int m_stageIdx;
    int m_skill_find;
    int m_skill_time;
    int m_skill_trap;
    int m_eventCheckIndex;
    DateTime m_eventCheckTime;
    public string coupon;
    public bool tutorial_reward_item;

    public GameDataManagement()
    {
        Init();
    }

    public override string getName
    {
        get { return "gameData"; }
    }

    public long getGold { get { return m_gold; } }
    public long getSeed { get { return m_seed; } }
    public SystemLanguage getLanguage { get { return m_language; } }
    /// <summary>
    /// 1-based: the next stage room stage to clear.
    /// </summary>
    public int getStageIdx { get { return m_stageIdx; } }
    public int getSkill_find { get { return m_skill_find; } }
    public int getSkill_time { get { return m_skill_time; } }
    public int getSkill_trap { get { return m_skill_trap; } }
    public int event_check_index { get { return m_eventCheckIndex; } }

    public DateTime GetEventCheckTime()
    {
        return m_eventCheckTime;
    }

    /// <summary>
    /// Records the event window claimed and when (the server clock).
    /// </summary>
    public void SetEventCheck(int _index, DateTime _time)
    {
        m_eventCheckIndex = _index;
        m_eventCheckTime = _time;
        isNeedSave = true;
    }

    public override void Init()
    {
        m_gold = START_GOLD;
        m_seed = START_SEED;
        // The language starts from the device setting until saved data or SetLanguage replaces it.
        m_language = Application.systemLanguage;
        m_stageIdx = 1;
        m_skill_find = 0;
        m_skill_time = 0;
        m_skill_trap = 0;
        m_eventCheckIndex = 0;
        // MinValue marks that no event has been claimed yet; it saves as 0 ticks and loads back as
        // the same value.
        m_eventCheckTime = DateTime.MinValue;
        coupon = string.Empty;
        tutorial_reward_item = false;
    }

    public void AddGold(long _gold)
    {
        // A negative amount subtracts.
        m_gold += _gold;
        isNeedSave = true;
    }

    public void AddSeed(long _seed)
    {
        m_seed += _seed;
        isNeedSave = true;
    }

    public void AddSkill_find(int _count)
    {
        m_skill_find += _count;
        isNeedSave = true;
    }

    public void AddSkill_time(int _count)
    {
        m_skill_time += _count;
        isNeedSave = true;
    }

    public void AddSkill_trap(int _count)
    {
        m_skill_trap += _count;
        isNeedSave = true;
    }

    public void SetLanguage(SystemLanguage _language)
    {
        m_language = _language;
        isNeedSave = true;
    }

    public void SetStageIdx(int _stageIdx)
    {
        m_stageIdx = _stageIdx;
        isNeedSave = true;
    }

    /// <summary>
    /// The map is the next stage room stage to clear (only a first clear costs seeds).
    /// </summary>
    public bool IsReadyState(int _mapIndex)
    {
        MapTable table = XcSingleton<TableMgr>.Instance.mapTable;
        MapRecord record = null == table ? null : table.GetRecord(_mapIndex);
        // With m_stageIdx 3, only a clear_stage map whose type_index is 3 passes. An unknown
        // index, a missing table or another kind gives false.
        return null != record && record.type_kind == eMAP_KIND.clear_stage && record.type_index == m_stageIdx;
    }

    public override Dictionary<string, object> GetData()
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        data["gold"] = m_gold;
        data["seed"] = m_seed;
        // Saved as the enum name and read back with Enum.TryParse.
        data["language"] = m_language.ToString();
        data["stageIdx"] = m_stageIdx;
        data["skill_find"] = m_skill_find;
        data["skill_time"] = m_skill_time;
        data["skill_trap"] = m_skill_trap;
        data["event_check_index"] = m_eventCheckIndex;
        // The DateTime is stored as its tick count, a long.
        data["event_check_time"] = m_eventCheckTime.Ticks;
        data["coupon"] = coupon;
        data["tutorial_reward_item"] = tutorial_reward_item;
        return data;
    }

    public override void SetData(Dictionary<string, object> _data)
    {
        Init();
        m_gold = GetLong(_data, "gold", m_gold);
        m_seed = GetLong(_data, "seed", m_seed);
        SystemLanguage language;
        // A missing or unparsable name keeps the device language set by Init.
        if (Enum.TryParse(GetString(_data, "language", string.Empty), out language))
        {
            m_language = language;
        }
        m_stageIdx = GetInt(_data, "stageIdx", m_stageIdx);
        // Skill counts and the event index default to 0 here, the same as Init.
        m_skill_find = GetInt(_data, "skill_find", 0);
        m_skill_time = GetInt(_data, "skill_time", 0);
        m_skill_trap = GetInt(_data, "skill_trap", 0);
        m_eventCheckIndex = GetInt(_data, "event_check_index", 0);
        // A missing time gives 0 ticks, which is DateTime.MinValue, matching Init.
        m_eventCheckTime = new DateTime(GetLong(_data, "event_check_time", 0));
        coupon = GetString(_data, "coupon", string.Empty);
        tutorial_reward_item = GetBool(_data, "tutorial_reward_item");
    }
}
