using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A collected character in the room, made by RoomStageSlot.Create. idle: it stands a while, then
/// walks to a random point of its slot's area. black: a black seed; the carrier (the seed itself,
/// entity 0) walks to a character that is not black yet, the others stand still. come_back: the
/// carrier walks back to its slot after spreading. A tap cures a black one.
/// </summary>
public class RoomEntity : MonoBehaviour
{
    public enum eFSM_STATE
    {
        idle,
        black,
        come_back,
    }

    // How long it stands between two walks (and the carrier before it hunts again).
    const float IDLE_TIME = 2.0f;

    public FsmClass<eFSM_STATE> fsmClass = new FsmClass<eFSM_STATE>();

    public bool isBlackSeed;
    public bool isHostBlackSeed;
    public RoomEntity blackseed_target;

    RoomStageSlot m_slot;
    CollectSaveData m_data;
    RoomEntityMover m_mover;
    Animation m_ani;
    GameObject m_black;
    Vector3 m_scale = Vector3.one;
    float m_time;

    public void Init(RoomStageSlot _slot, CollectSaveData _data)
    {
        m_slot = _slot;
        m_data = _data;
        m_mover = new RoomEntityMover(this);
        m_mover.SetMoveSpeed(_slot.run_speed);
        m_ani = GetComponentInChildren<Animation>();
        m_scale = transform.localScale;

        // The model's child "black" is its black look.
        Transform black = transform.Find("black");
        if (null != black)
        {
            m_black = black.gameObject;
        }

        isBlackSeed = _data.isBlackSeed;
        isHostBlackSeed = 0 == _data.tableIdx;

        // The model's colliders lead a tap back to the slot and a contact back to this entity.
        foreach (RoomStageCollider col in GetComponentsInChildren<RoomStageCollider>())
        {
            col.roomstageslot = _slot;
        }
        foreach (RoomEntityCollier col in GetComponentsInChildren<RoomEntityCollier>())
        {
            col.roomEntity = this;
        }
        foreach (RoomBlackSeedCollier col in GetComponentsInChildren<RoomBlackSeedCollier>())
        {
            col.roomEntity = this;
        }

        fsmClass.AddFsm(new RoomEntityState(eFSM_STATE.idle, Enter_idle, Update_idle));
        fsmClass.AddFsm(new RoomEntityState(eFSM_STATE.black, Enter_black, Update_black));
        fsmClass.AddFsm(new RoomEntityState(eFSM_STATE.come_back, Enter_comeBack, Update_comeBack));

        SunshineUpdate();
    }

    /// <summary>
    /// Turns it black and saves the collection.
    /// </summary>
    public void ApplyBlackSeed()
    {
        isBlackSeed = true;
        if (null != m_data)
        {
            m_data.isBlackSeed = true;
        }
        XcSingleton<GameInfoMgr>.Instance.collectData.Save();
    }

    /// <summary>
    /// A tap: a black one is cured (the seed itself goes away), any other plays its touch effect.
    /// </summary>
    public void Touch()
    {
        if (null == m_slot)
        {
            return;
        }

        if (false == isBlackSeed)
        {
            m_slot.TouchEffect(transform.position);
            return;
        }

        m_slot.TouchEffect_blackseed(transform.position);
        isBlackSeed = false;
        blackseed_target = null;
        if (null != m_data)
        {
            m_data.isBlackSeed = false;
        }
        XcSingleton<GameInfoMgr>.Instance.collectData.Save();

        if (isHostBlackSeed)
        {
            m_slot.roomEntity = null;
            if (null != m_data)
            {
                m_data.roomEntity = null;
            }
            Destroy(gameObject);
            return;
        }
        fsmClass.SetState(eFSM_STATE.idle);
    }

    /// <summary>
    /// Its size grows with the sunshine bonuses bought in the shop.
    /// </summary>
    public void SunshineUpdate()
    {
        transform.localScale = m_scale * (1.0f + XcSingleton<GameInfoMgr>.Instance.GetSunshineAddSpeed());
    }

    void PlayAni(string _name)
    {
        if (null != m_ani && null != m_slot)
        {
            m_ani.CrossFade(_name);
        }
    }

    void SetBlackLook(bool _isBlack)
    {
        if (null != m_black)
        {
            m_black.SetActive(_isBlack);
        }
    }

    // -------------------------------------------------------------------
    // States
    // -------------------------------------------------------------------
    void Enter_idle()
    {
        SetBlackLook(false);
        m_mover.Stop();
        m_time = 0;
        PlayAni(m_slot.idle_ani);
    }

    void Update_idle()
    {
        if (false == m_mover.isStop)
        {
            m_mover.Update();
            if (m_mover.isStop)
            {
                PlayAni(m_slot.idle_ani);
            }
            return;
        }

        m_time += Time.deltaTime;
        if (m_time < IDLE_TIME || null == m_slot.stageLogic)
        {
            return;
        }
        m_time = 0;
        m_mover.SetMove(m_slot.stageLogic.GetRectRandomPos());
        PlayAni(m_slot.run_ani);
    }

    void Enter_black()
    {
        isBlackSeed = true;
        SetBlackLook(true);
        m_mover.Stop();
        m_time = 0;
        PlayAni(m_slot.idle_ani);
    }

    void Update_black()
    {
        if (false == isHostBlackSeed)
        {
            return;
        }

        if (null == blackseed_target || blackseed_target.isBlackSeed)
        {
            blackseed_target = null;
            m_time += Time.deltaTime;
            if (m_time < IDLE_TIME)
            {
                return;
            }
            m_time = 0;
            blackseed_target = FindTarget();
            if (null == blackseed_target)
            {
                return;
            }
            PlayAni(m_slot.run_ani);
        }

        m_mover.SetMove(blackseed_target.transform.position);
        m_mover.Update();
    }

    void Enter_comeBack()
    {
        m_mover.SetMove(m_slot.transform.position);
        PlayAni(m_slot.run_ani);
    }

    void Update_comeBack()
    {
        m_mover.Update();
        if (m_mover.isStop)
        {
            fsmClass.SetState(eFSM_STATE.black);
        }
    }

    /// <summary>
    /// A random character of the room that is not black yet, or null.
    /// </summary>
    RoomEntity FindTarget()
    {
        List<RoomEntity> list = new List<RoomEntity>();
        foreach (CollectSaveData data in XcSingleton<GameInfoMgr>.Instance.collectData.getCollectList)
        {
            if (null != data && null != data.roomEntity && data.roomEntity != this && false == data.roomEntity.isBlackSeed)
            {
                list.Add(data.roomEntity);
            }
        }
        if (list.Count <= 0)
        {
            return null;
        }
        return list[Random.Range(0, list.Count)];
    }

    void Update()
    {
        fsmClass.Update();
    }
}
