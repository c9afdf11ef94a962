using UnityEngine;

/// <summary>
/// Links a collider to its StageSlot.
/// </summary>
public class StageSlotCollider : MonoBehaviour
{
    public StageSlot slot;
}
