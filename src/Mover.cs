using System;
using UnityEngine;

public static class Mover
{
    /// <summary>
    /// Turns _current about Y toward facing _dir by the fraction _speed of the way (1 or more
    /// faces it at once). A direction with no horizontal part keeps _current.
    /// </summary>
    public static Quaternion GetRotateY(Quaternion _current, Vector3 _dir, float _speed)
    {
        if (Mathf.Abs(_dir.x) < 0.0001f && Mathf.Abs(_dir.z) < 0.0001f)
        {
            return _current;
        }

        float angle = (float)(Math.Atan2(_dir.x, _dir.z) * 180.0 / Math.PI);
        Quaternion target = Quaternion.Euler(0f, angle, 0f);
        return Quaternion.Lerp(_current, target, Math.Clamp(_speed, 0f, 1f));
    }
}
