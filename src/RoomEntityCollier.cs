/*
 * Links a collider's GameObject back to its RoomEntity, so trigger handlers can find it.
 */
using UnityEngine;

public class RoomEntityCollier : MonoBehaviour
{
    public RoomEntity roomEntity;
}
