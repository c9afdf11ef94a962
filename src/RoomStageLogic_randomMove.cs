/*
 * Picks a random position for room movement: a BoxCollider, when set, takes precedence; otherwise
 * a random element of rectList supplies the point.
 */
using UnityEngine;

public class RoomStageLogic_randomMove : RoomStageLogic
{
    public RandomPosSphere[] rectList;
    public BoxCollider rect;

    public Vector3 GetRectRandomPos()
    {
        if(rect != null)
        {
            return GetRectRandomPos_rect();
        }

        return GetRectRandomPos_rectList();
    }

    public Vector3 GetRectRandomPos_rectList()
    {
        if (rectList == null || rectList.Length <= 0)
        {
            Debug.LogError("StageLogic_randomMove()[ rectList == null || rectList.Length <= 0]");
            return Vector3.zero;
        }

        // Random.Range with int arguments excludes the maximum, so idx covers every valid index.
        int idx = Random.Range(0, rectList.Length);
        RandomPosSphere pos = rectList[idx];
        if (null == pos)
        {
            Debug.LogError("StageLogic_randomMove()[ _pos == null ]");
            return Vector3.zero;
        }

        return pos.GetRandomPos();
    }

    public Vector3 GetRectRandomPos_rect()
    {
        // Samples x and z uniformly within the collider's world bounds, but keeps y from this
        // object's position.
        Vector3 start = rect.bounds.center - rect.bounds.extents;
        Vector3 end = rect.bounds.center + rect.bounds.extents;

        Vector3 pos = transform.position;

        pos.x = Random.Range(start.x, end.x);
        pos.z = Random.Range(start.z, end.z);

        return pos;
    }
}
