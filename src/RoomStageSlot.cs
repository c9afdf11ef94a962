/*
 * Slot that spawns and owns one RoomEntity built from a CollectSaveData record, replacing any
 * previous one, and passes touches on to it. The entity's prefab is instantiated under the slot
 * and placed at the slot's position. It is then linked back into the data and started in the black
 * state if the data is black-seeded, or idle otherwise. The two touch effects are created on first
 * use and reused after that.
 */
using UnityEngine;

public class RoomStageSlot : MonoBehaviour
{
    public float run_speed = 1f;
    public string run_ani = "run01_01";
    public string idle_ani = "idle01_01";
    [HideInInspector]
    public GameObject touchEffect;
    [HideInInspector]
    public GameObject touchEffect_blackseed;

    public RoomStageLogic_randomMove stageLogic;
    public RoomEntity roomEntity;
    public void Create(CollectSaveData _data)
    {
        if (_data == null)
        {
            Debug.LogError("RoomStageSlot::Create()[ null == _data ");
            return;
        }

        if (_data.getEntityRecord == null)
        {
            Debug.LogError("RoomStageSlot::Create()[ _data.getEntityRecord == null ");
            return;
        }

        // Destroy takes effect at the end of the frame; roomEntity is only reassigned once the new
        // prefab has been created.
        if(roomEntity != null)
        {
            Object.Destroy(roomEntity.gameObject);
        }

        GameObject go = ResUtil.CreateGameObject(_data.getEntityRecord.path, transform);
        if (null == go)
        {
            return;
        }

        roomEntity = go.AddComponent<RoomEntity>();
        roomEntity.Init(this, _data);

        _data.roomEntity = roomEntity;

        if (_data.isBlackSeed)
        {
            roomEntity.transform.position = transform.position;

            roomEntity.fsmClass.SetState(RoomEntity.eFSM_STATE.black);
        }
        else
        {
            roomEntity.transform.position = transform.position;
            

            roomEntity.fsmClass.SetState(RoomEntity.eFSM_STATE.idle);
        }
    }

    public void Touch()
    {
        if (roomEntity == null)
        {
            return;
        }

        roomEntity.Touch();
    }

    public void TouchEffect(Vector3 _pos)
    {
        if (null == touchEffect)
        {
            // Created with no parent, so it sits at the scene root rather than under the slot.
            touchEffect = ResUtil.CreateGameObject("Fx/fx_touch_full");
            if (null != touchEffect)
            {
                touchEffect.SetActive(false);
            }
        }

        if (null != touchEffect)
        {
            touchEffect.transform.position = _pos;
            // Turning the object off and on again re-runs its enable logic on each touch, so
            // effects that start on enable replay from the start.
            touchEffect.SetActive(false);
            touchEffect.SetActive(true);
        }
    }

    public void TouchEffect_blackseed(Vector3 _pos)
    {
        if (null == touchEffect_blackseed)
        {
            touchEffect_blackseed = ResUtil.CreateGameObject("Fx/fx_succes_blaack");
            if (null != touchEffect_blackseed)
            {
                touchEffect_blackseed.SetActive(false);
            }
        }

        if (null != touchEffect_blackseed)
        {
            touchEffect_blackseed.transform.position = _pos;
            touchEffect_blackseed.SetActive(false);
            touchEffect_blackseed.SetActive(true);
        }
    }
}
