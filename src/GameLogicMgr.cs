using UnityEngine;
using System.Collections.Generic;
using GameDefine;

/// <summary>
/// The play scene's logic and camera rig. The rig turns and raises this object; the camera is its
/// child, as far behind it as the zoom. In the room scenes it only runs the input and the camera.
/// </summary>
public class GameLogicMgr : MonoSingletonBase<GameLogicMgr>
{
    public float zoom_start;
    public float zoom_play;
    public float zoom_out;

    public Transform cameraObj;
    public float move_min = -5f;
    public float move_max = 10f;
    public float zoom_speed = 20f;
    public float rot_speed = 180f;
    public float move_speed = 10f;

    /// <summary>
    /// Seconds of play in a wave before its trap's warning opens.
    /// </summary>
    public float trapStartTime = 10f;

    public bool isPause;
    public bool isSuccess;

    public List<StageSlot> waveRightList = new List<StageSlot>();

    int m_waveIdx;

    FsmClass<eGAME_LOGIC> m_fsm = new FsmClass<eGAME_LOGIC>();
    bool m_isPlay;
    bool m_isTrapOpen;
    float m_waveTime;

    TargetValue m_zoom = new TargetValue();
    TargetValue m_rot = new TargetValue();
    TargetValue m_move = new TargetValue();
    float m_startRot;
    float m_startMove;

    public int getWaveIdx { get { return m_waveIdx; } }

    /// <summary>
    /// A wave is open, its ready dialog closed, and the game not paused.
    /// </summary>
    public bool isPlay
    {
        get
        {
            if (!m_isPlay || isPause || null == UIPlayDlg.instance)
                return false;
            return !UIPlayDlg.instance.readyDlg.isOpen;
        }
    }

    public void SetWaveIdx(int _idx)
    {
        m_waveIdx = _idx;
    }

    /// <summary>
    /// After StageMgr opened wave getWaveIdx: its slots become the targets and the list shows them.
    /// </summary>
    public void ResetWaveData()
    {
        waveRightList.Clear();
        Stage stage = MonoSingletonBase<StageMgr>.instance.currentStage;
        if (null != stage)
            waveRightList.AddRange(stage.GetWaveSlots(m_waveIdx));

        if (null != UIPlayDlg.instance)
        {
            UIPlayDlg.instance.misstionList.Open(waveRightList);
            UIPlayDlg.instance.readyCount_ice.Close();
            UIPlayDlg.instance.readyCount_poison.Close();
            UIPlayDlg.instance.readyCount_light.Close();
        }

        m_waveTime = 0.0f;
        m_isTrapOpen = false;
        m_isPlay = true;
    }

    public bool IsFindEnable(StageSlot _slot)
    {
        if (null == _slot || !isPlay || _slot.isFinded)
            return false;
        return waveRightList.Contains(_slot);
    }

    /// <summary>
    /// The timer ran out: the run fails.
    /// </summary>
    public void TimeOver()
    {
        if (!m_isPlay)
            return;
        m_isPlay = false;
        isSuccess = false;
        m_fsm.SetState(eGAME_LOGIC.result);
    }

    public void Reset()
    {
        SetRot(m_startRot);
        SetMove(m_startMove);
        SetCameraZoom(zoom_start);
    }

    public void SetCameraRot(float _x, float _y)
    {
        SetRot(m_rot.getValue + _x);
    }

    /// <summary>
    /// A drag raises or lowers the rig between move_min and move_max.
    /// </summary>
    public void SetCameraMove(float _x, float _y)
    {
        SetMove(Mathf.Clamp(m_move.getValue + _y, move_min, move_max));
    }

    public void SetCameraZoom(float _zoom)
    {
        m_zoom.SetValue(_zoom);
        m_zoom.SetTarget(_zoom);
        UpdateCamera();
    }

    /// <summary>
    /// The zoom buttons move the camera between zoom_play (closest) and zoom_out.
    /// </summary>
    public void SetCameraZoomMove(float _move)
    {
        SetCameraZoom(Mathf.Clamp(m_zoom.getValue + _move, zoom_play, zoom_out));
    }

    public void SetCameraTargetZoom(float _zoom)
    {
        m_zoom.SetTarget(_zoom);
    }

    public void SetRot(float _rot)
    {
        m_rot.SetValue(_rot);
        m_rot.SetTarget(_rot);
        UpdateCamera();
    }

    public void SetRot_time(float _rot)
    {
        m_rot.SetTarget(_rot);
    }

    public void SetMove(float _y)
    {
        m_move.SetValue(_y);
        m_move.SetTarget(_y);
        UpdateCamera();
    }

    public void SetMove_time(float _y)
    {
        m_move.SetTarget(_y);
    }

    void UpdateCamera()
    {
        transform.rotation = Quaternion.AngleAxis(m_rot.getValue, Vector3.up);
        Vector3 pos = transform.position;
        pos.y = m_move.getValue;
        transform.position = pos;
        if (null != cameraObj)
        {
            Vector3 local = cameraObj.localPosition;
            local.z = -m_zoom.getValue;
            cameraObj.localPosition = local;
        }
    }

    public override void Awake()
    {
        base.Awake();
        m_fsm.AddFsm(new GameLogicWave());
        m_fsm.AddFsm(new GameLogicResult());
        m_fsm.AddFsm(new GameLogicEventChange());

        m_startRot = transform.eulerAngles.y;
        m_startMove = transform.position.y;
        m_rot.SetSpeed(rot_speed);
        m_move.SetSpeed(move_speed);
        m_zoom.SetSpeed(zoom_speed);
        SetRot(m_startRot);
        SetMove(m_startMove);
        SetCameraZoom(zoom_start);
    }

    void Start()
    {
        if (null == MonoSingletonBase<StageMgr>.instance || null == MonoSingletonBase<StageMgr>.instance.currentStage)
            return;

        // The first wave opens here; GameLogicWave opens the next ones.
        SetWaveIdx(0);
        MonoSingletonBase<StageMgr>.instance.OpenWave(0);
        ResetWaveData();
        UIPlayDlg.instance.readyDlg.Open();
    }

    void Update()
    {
        InputActionMgr.instance.Update();

        m_rot.Update();
        m_move.Update();
        m_zoom.Update();
        UpdateCamera();

        m_fsm.Update();

        if (isPlay)
            UpdatePlay();
    }

    void UpdatePlay()
    {
        for (int i = 0; i < waveRightList.Count; ++i)
        {
            if (!waveRightList[i].isFinded)
            {
                UpdateTrap();
                return;
            }
        }

        // Every target of the wave is found.
        m_isPlay = false;
        MonoSingletonBase<StageMgr>.instance.currentStage.PlayEndAni();

        if (GameBaseMgr.Instance.stageWaveIndex < GameBaseMgr.Instance.totalStageWaveIndex)
        {
            m_fsm.SetState(eGAME_LOGIC.wave);
        }
        else if (GameBaseMgr.Instance.getMapRecord.type_kind == eMAP_KIND.event_stage && GameBaseMgr.Instance.isEventStageLeft)
        {
            m_fsm.SetState(eGAME_LOGIC.evnet_change);
        }
        else
        {
            isSuccess = true;
            m_fsm.SetState(eGAME_LOGIC.result);
        }
    }

    /// <summary>
    /// Once per wave, after trapStartTime, the stage's trap for the wave warns with its ready count.
    /// </summary>
    void UpdateTrap()
    {
        m_waveTime += Time.deltaTime;
        if (m_isTrapOpen || m_waveTime < trapStartTime)
            return;

        m_isTrapOpen = true;
        UIReadyCount.eKIND kind = MonoSingletonBase<StageMgr>.instance.currentStage.GetWaveTrap(m_waveIdx);
        UIReadyCount count = null;
        if (kind == UIReadyCount.eKIND.ice)
            count = UIPlayDlg.instance.readyCount_ice;
        else if (kind == UIReadyCount.eKIND.poison)
            count = UIPlayDlg.instance.readyCount_poison;
        else if (kind == UIReadyCount.eKIND.light)
            count = UIPlayDlg.instance.readyCount_light;

        if (null != count)
            count.Open();
    }
}
