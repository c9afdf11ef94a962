using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The play scene's logic and camera rig.
/// </summary>
public class GameLogicMgr : MonoSingletonBase<GameLogicMgr>
{
    public float zoom_start;
    public float zoom_play;
    public float zoom_out;

    public bool isPause;
    public bool isSuccess;

    public List<StageSlot> waveRightList = new List<StageSlot>();

    int m_waveIdx;

    public int getWaveIdx { get { return m_waveIdx; } }

    public void SetWaveIdx(int _idx)
    {
        m_waveIdx = _idx;
    }

    public void ResetWaveData()
    {
    }

    public bool IsFindEnable(StageSlot _slot)
    {
        return false;
    }

    public void Reset()
    {
    }

    public void SetCameraRot(float _x, float _y)
    {
    }

    public void SetCameraMove(float _x, float _y)
    {
    }

    public void SetCameraZoom(float _zoom)
    {
    }

    public void SetCameraTargetZoom(float _zoom)
    {
    }

    public void SetRot(float _rot)
    {
    }

    public void SetRot_time(float _rot)
    {
    }

    public void SetMove(float _y)
    {
    }

    public void SetSetMove_time(float _y)
    {
    }
}
