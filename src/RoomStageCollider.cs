/*
 * Component that only holds a RoomStageSlot reference for other code to read.
 */
using UnityEngine;

public class RoomStageCollider : MonoBehaviour {
    public RoomStageSlot roomstageslot;
}
