using UnityEngine;

/// <summary>
/// Base of a room slot's movement area (RoomStageLogic_randomMove).
/// </summary>
public class RoomStageLogic : MonoBehaviour
{
}
