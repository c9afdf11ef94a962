using UnityEngine;

/// <summary>
/// A collected character in the room.
/// </summary>
public class RoomEntity : MonoBehaviour
{
    public enum eFSM_STATE
    {
        idle,
        black,
        come_back,
    }

    public FsmClass<eFSM_STATE> fsmClass = new FsmClass<eFSM_STATE>();

    public bool isBlackSeed;
    public bool isHostBlackSeed;
    public RoomEntity blackseed_target;

    public void Init(RoomStageSlot _slot, CollectSaveData _data)
    {
    }

    public void ApplyBlackSeed()
    {
    }

    public void Touch()
    {
    }

    public void SunshineUpdate()
    {
    }
}
