/*
 * Keeps four data managers in one list, so loading, saving and JSON export and import run over all
 * of them in turn. GetData builds a dictionary keyed by each manager's getName and serializes it
 * with MiniJSON, and SetData hands each manager only the section stored under its own name.
 * CheckLoad loads once per isLoad flag, and CheckSave saves only managers that report isNeedSave.
 * The remaining methods add up shop item stats at their current levels and decide which stage
 * groups are open from the collection count and shop purchases.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameInfoMgr : XcSingleton<GameInfoMgr>
{
    public bool isLoad;
    public bool isRandomBoxClick;
    public GameDataManagement gameData = new GameDataManagement();											//게임 정보 매니져
    public CollectDataManagement collectData = new CollectDataManagement();								//수집품 정보
    public ShopDataManagement shopData = new ShopDataManagement();											//상점 정보 데이터
    public MisstionDataManagement misstionData = new MisstionDataManagement();								//미션 정보 매니져
    /// <summary>
    /// The constructor fixes the order as game, collect, shop, then mission data, and every loop
    /// here visits them in that order.
    /// </summary>
    private List<InfoManagement> m_infoList = new List<InfoManagement>();
    private float m_time = 0f;
    /// <summary>
    /// Stays -1 until the rank property is assigned.
    /// </summary>
    private long m_rank = -1;

    public GameInfoMgr()
    {
        m_infoList.Add(gameData);
        m_infoList.Add(collectData);
        m_infoList.Add(shopData);
        m_infoList.Add(misstionData);
    }
    public void CheckLoad()
    {
        // After Load has set isLoad, later calls do nothing, so call Load directly to force a
        // reload.
        if (isLoad == true)
        {
            return;
        }
        Load();
    }
    public void Load()
    {
        for (int i = 0; i < m_infoList.Count; i++)
        {
            m_infoList[i].Load();
        }
        // Set only after every manager's Load returns, so an exception in one leaves the flag
        // false.
        isLoad = true;
    }
    public void Save()
    {
        for (int i = 0; i < m_infoList.Count; i++)
        {
            m_infoList[i].Save();
        }
    }
    public string GetData()
    {
        Dictionary<string, object> temp_dic = new Dictionary<string, object>();
        for (int i = 0; i < m_infoList.Count; i++)
        {
            // Dictionary.Add throws if two managers report the same getName.
            temp_dic.Add(m_infoList[i].getName, m_infoList[i].GetData());
        }
        return MiniJSON.Json.Serialize(temp_dic);
    }
    public void SetData(string _data)
    {
        // A null result is logged and the call returns without changing any manager.
        Dictionary<string, object> temp_dic = (Dictionary<string, object>)MiniJSON.Json.Deserialize(_data);
        if (temp_dic == null)
        {
            Debug.LogError("GameInfoMgr::SetData()[ load failed ] ");
            return;
        }
        for (int i = 0; i < m_infoList.Count; i++)
        {
            // A section missing from the JSON leaves that manager's current data as it was.
            if (temp_dic.ContainsKey(m_infoList[i].getName) == true)
            {
                m_infoList[i].SetData((Dictionary<string, object>)temp_dic[m_infoList[i].getName]);
            }
        }
    }
    public string GetData_gameData()
    {
        return MiniJSON.Json.Serialize(gameData.GetData());
    }
    public string GetData_shopdata()
    {
        return MiniJSON.Json.Serialize(shopData.GetData());
    }
    public string GetData_collectdata()
    {
        return MiniJSON.Json.Serialize(collectData.GetData());
    }
    public string GetData_misstionData()
    {
        return MiniJSON.Json.Serialize(misstionData.GetData());
    }
    public void CheckSave()
    {
        for (int i = 0; i < m_infoList.Count; i++)
        {
            // Unlike Save, this skips managers whose isNeedSave is false.
            if (m_infoList[i].isNeedSave == true)
            {
                m_infoList[i].Save();
            }
        }
    }
    /// <summary>
    /// 내 랭크 
    /// </summary>
    public long rank
    {
        get
        {
            return m_rank;
        }
        set
        {
            m_rank = value;
        }
    }
    /// <summary>
    /// 블랙시드 스폰 강화 수치
    /// </summary>
    public int GetBlackSeedSpawnRate()
    {
        int value = 0;
        for (int i = 0; i < shopData.getShopDataList.Count; i++)
        {
            // Adds each shop item's blackseed_spawn_ratedown value at the item's current level.
            value += shopData.getShopDataList[i].getRecord.GetStatValue(eSTAT_TYPE.blackseed_spawn_ratedown, shopData.getShopDataList[i].level);
        }
        Debug.Log("GetBlackSeedSpawnRate : "+ value);
        return value;
    }
    /// <summary>
    /// 버섯 키우기 최대치 증가
    /// </summary>
    public int GetGrowMaxDown()
    {
        int value = 0;
        for (int i = 0; i < shopData.getShopDataList.Count; i++)
        {
            value += shopData.getShopDataList[i].getRecord.GetStatValue(eSTAT_TYPE.sun_max_down, shopData.getShopDataList[i].level);
        }
        return value;
    }
    /// <summary>
    /// 자동 버섯 키우기 속도
    /// </summary>
    public float GetSunshineAddSpeed()
    {
        float value = 0.0f;

        for (int i = 0; i < shopData.getShopDataList.Count; i++)
        {
            value += shopData.getShopDataList[i].getRecord.GetStatSunAddSpeed(shopData.getShopDataList[i].level);
        }
        // A total of exactly zero becomes 0.1, so the speed is not zero when no item adds any.
        if (value == 0.0f)
        {
            value = 0.1f;
        }
        return value;
    }

    public bool IsOpenStageGroupIndex(int _index)
    {
        // Group 1 needs no check, and group n reads the open-check entry at n-2, so group 2 uses
        // entry 0.
        if (_index == 1)
            return true;
        var check = XcSingleton<Define>.Instance.GetStageGroupOpenCheck(_index-2);
        if (check == null)
        {
            Debug.LogError("IsOpenStageGroupIndex[ _check == null ]");
            return false;
        }
        // The group stays locked while fewer characters are collected than collectCharCount, and
        // an equal count passes.
        if (check.collectCharCount > XcSingleton<GameInfoMgr>.Instance.collectData.GetCollectCount())
        {
            return false;
        }
        // Both the required mushroom item and the required character item must be bought.
        if (XcSingleton<GameInfoMgr>.Instance.shopData.IsBought_Index(eSHAPE_TYPE.MUSHROOM, check.shop_meshroom_index) == false)
        {
            return false;
        }
        if (XcSingleton<GameInfoMgr>.Instance.shopData.IsBought_Index(eSHAPE_TYPE.CHAR, check.shop_user_index) == false)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// 현제 스테이지 그룹
    /// </summary>
    public int GetStageGroupLevel()
    {
        int group = 1;
        // Checks groups 1 to 4 and stops at the first locked one, so if groups 1 and 2 are open
        // and 3 is locked, the result is 2 even when 4 would pass.
        for(int i = 1; i < 5; ++i)
        {
            if (IsOpenStageGroupIndex(i) == true)
            {
                group = i;
            }
            else
            {
                break;
            }
        }
        return group;
    }
}
