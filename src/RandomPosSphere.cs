using UnityEngine;

/// <summary>
/// A sphere to pick random points in: a point on the floor (its own height) within radius of it.
/// </summary>
public class RandomPosSphere : MonoBehaviour
{
    public float radius = 1f;

    public Vector3 GetRandomPos()
    {
        Vector3 pos = transform.position + Random.insideUnitSphere * radius;
        pos.y = transform.position.y;
        return pos;
    }
}
