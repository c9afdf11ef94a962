using UnityEngine;

public class RoomStageLogic : MonoBehaviour
{
}
