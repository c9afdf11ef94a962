using UnityEngine;

/// <summary>
/// A sphere to pick random points in.
/// </summary>
public class RandomPosSphere : MonoBehaviour
{
    public Vector3 GetRandomPos()
    {
        return Vector3.zero;
    }
}
