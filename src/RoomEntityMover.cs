/*
 * Moves a RoomEntity's transform through waypoints. SetMove starts a path from one point or from
 * an array, and Update must be called each frame to step toward the current target while turning
 * toward it. The mover stops itself after the last waypoint. It also snaps positions to half-unit
 * offsets and tests with a NavMesh raycast whether a direction is open.
 */
using UnityEngine;

public class RoomEntityMover
{
    public enum eMOVE_TYPE
    {
        path,
        target,
    }

    [SerializeField]
    int m_iPathIndex;
    [SerializeField]
    protected bool m_isStop = true;
    [SerializeField]
    protected float m_moveSpeed = 1.0f;
    [SerializeField]
    protected float m_fRotSpeed = 0.1f;
    [SerializeField]
    eMOVE_TYPE m_moveType;


    [SerializeField]
    protected Vector3 m_target = Vector3.zero;
    Vector3[] m_path;
    RoomEntity m_roomEntity;

    public RoomEntityMover(RoomEntity _entity)
    {
        m_roomEntity = _entity;
    }

    public eMOVE_TYPE getMoveType
    {
        get { return m_moveType; }
    }

    
    /// <summary>
    /// Same value as getMoveSpeed, so a non-positive stored speed reads as 1.
    /// </summary>
    public float getMoveAniSpeed
    {
        get
        {
            return getMoveSpeed; 
        }
    }

    public void Update()
    {
        if (isStop)
        {
            return;
        }

        if (m_moveType == eMOVE_TYPE.path)
        {
            Update_Path();
        }
    }

    void Update_Path()
    {
        // Each frame moves at most m_moveSpeed times deltaTime, and the rotation steps toward the
        // travel direction even on the frame a waypoint is reached.
        Vector3 dir = m_target - getPos;

        float movemagnitude = m_moveSpeed * Time.deltaTime;

        SetRot(Mover.GetRotateY(getRot, dir.normalized, getRotSpeed));
        
        // If the step would reach or pass the target, the entity snaps onto it and the next
        // waypoint becomes the target. Example: speed 2 at 0.5 s per frame gives a 1-unit step, so
        // a target 0.8 away is reached that frame.
        if (movemagnitude < dir.magnitude)
        {
            Vector3 v = dir.normalized * movemagnitude;
            SetPos(getPos + v);
        }
        else
        {
            SetPos(getPos + dir);

            m_iPathIndex++;
            if (m_path.Length > m_iPathIndex)
            {
                m_target = m_path[m_iPathIndex];
            }
            else
            {
                Stop();
            }
        }
    }

    public bool isStop { get { return m_isStop; } }
    public void Stop()
    {
        m_isStop = true;
    }
    public float getRotSpeed { get { return m_fRotSpeed; } }
    public void SetPos(Vector3 pos)
    {
        m_roomEntity.transform.position = pos;
    }
    public void SetRot(Quaternion rot)
    {
        m_roomEntity.transform.rotation = rot;
    }
    public Quaternion getRot
    {
        get
        {
            return m_roomEntity.transform.rotation;
        }
    }
    public Vector3 getPos
    {
        get
        {
            return m_roomEntity.transform.position;
        }
    }
    public Vector3 getTargetPos
    {
        get
        {
            return m_target;
        }
    }

    public float getMoveSpeed
    {
        get { return m_moveSpeed <= 0.0f ? 1.0f : m_moveSpeed; }
    }

    public void SetMoveSpeed(float _fspeed)
    {
        m_moveSpeed = _fspeed;
    }

    public void SetMove(Vector3 _pos)
    {
        m_moveType = eMOVE_TYPE.path;
        m_isStop = false;
        m_target = _pos;
        // Wraps the point as a one-element path; after the increment the index is at least 1, so
        // Update_Path stops once the point is reached.
        m_path = new Vector3[1];
        m_path[0] = _pos;
    }

    public void SetMove(Vector3[] path)
    {
        // An empty array logs and leaves the current move as it was.
        if(path.Length <= 0)
        {
            Debug.LogError("path.Length <=0");
            return;
        }

        m_moveType = eMOVE_TYPE.path;
        m_isStop = false;
        m_target = path[0];
        m_iPathIndex = 0;
        m_path = path;
    }

    /// <summary>
    /// For each axis with a nonzero direction, rounds the coordinate and steps half a unit back
    /// against the direction; axes with zero direction stay as they are. Example: x 3.7 moving +x
    /// gives 4 - 0.5 = 3.5, and moving -x gives 4.5.
    /// </summary>
    public Vector3 GetConvertPos(Vector3 _target, Vector3 _dir)
    {
        if (_dir.x > 0f)
        {
            _target.x = Mathf.Round(_target.x) - 0.5f;
        }
        else if (_dir.x < 0f)
        {
            _target.x = Mathf.Round(_target.x) + 0.5f;
        }

        if (_dir.z > 0f)
        {
            _target.z = Mathf.Round(_target.z) - 0.5f;
        }
        else if (_dir.z < 0f)
        {
            _target.z = Mathf.Round(_target.z) + 0.5f;
        }

        return _target;
    }

    /// <summary>
    /// Casts up to 300 units along _dir over all NavMesh areas; if the position reported in hit
    /// lies within 1 unit of the entity, that direction counts as blocked.
    /// </summary>
    public bool IsEnableDirMove(Vector3 _dir)
    {
        NavMeshHit hit;
        NavMesh.Raycast(getPos, getPos + _dir * 300.0f, out hit, -1);

        if (MathUtil.GetDistance(hit.position, getPos) < 1.0f)
        {
            return false;
        }

        return true;
    }

    public void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawSphere(m_target, 0.1f);
    }
}
