using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The room scene: opens the RoomStage and takes its taps.
/// </summary>
public class RoomStageMgr : MonoSingletonBase<RoomStageMgr>
{
    /// <summary>
    /// What was bought, for the room's level-up effect.
    /// </summary>
    public class BuyShowData
    {
        public eSHAPE_TYPE buyType;
        public int buyIndex;
        public int buyLevel;
    }

    public RoomStage roomStage;

    /// <summary>
    /// A tap on the room: a character's collider touches its slot, the random box gives its reward.
    /// </summary>
    public void Update_InputClick()
    {
        if (null == Camera.main)
        {
            return;
        }

        RaycastHit hit;
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        if (false == Physics.Raycast(ray, out hit, 10000.0f, 1 << LayerMask.NameToLayer("Default")))
        {
            return;
        }

        RoomStageCollider stageCollider = hit.collider.gameObject.GetComponent<RoomStageCollider>();
        if (null != stageCollider && null != stageCollider.roomstageslot)
        {
            stageCollider.roomstageslot.Touch();
            return;
        }

        RoomBox box = hit.collider.gameObject.GetComponent<RoomBox>();
        if (null != box)
        {
            box.OnClick();
        }
    }

    /// <summary>
    /// After a purchase: the model of that level shows, the camera turns to it, its level-up effect
    /// plays and the characters take their new size.
    /// </summary>
    public void SetLookModel(eSHAPE_TYPE _type, int _index, int _level)
    {
        if (null == roomStage)
        {
            return;
        }

        GameObject model = roomStage.GetModel(_type, _index, _level);
        if (null == model)
        {
            return;
        }
        model.SetActive(true);

        // The same turn as the stage room's: the model's direction seen from the room's centre.
        if (null != MonoSingletonBase<GameLogicMgr>.instance)
        {
            Vector3 p1 = model.transform.position;
            p1.y = 0;
            float rot = MathUtil.UpAngle(Vector3.back, p1.normalized);
            if (rot > 179.9999f)
            {
                rot = rot % 180 - 180f;
            }
            MonoSingletonBase<GameLogicMgr>.instance.SetRot_time(rot);
            MonoSingletonBase<GameLogicMgr>.instance.SetMove_time(model.transform.position.y);
        }

        BuyShowData data = new BuyShowData();
        data.buyType = _type;
        data.buyIndex = _index;
        data.buyLevel = _level;
        roomStage.SetEffect(new List<BuyShowData> { data });
        roomStage.ResetCharSize();
    }

    void Start()
    {
        GameBaseMgr.Instance.CheckLoad();

        if (null != roomStage)
        {
            roomStage.Find();
            roomStage.Open();
        }
    }
}
