using System;
using System.Globalization;
using UnityEngine;

public static class MathUtil
{
    /// <summary>
    /// Thousands separators whatever the device's culture: 1234567 gives "1,234,567".
    /// </summary>
    public static string GetGoldString(long _gold)
    {
        return _gold.ToString("#,0", CultureInfo.InvariantCulture);
    }

    public static float GetDistance(Vector3 _a, Vector3 _b)
    {
        return Vector3.Distance(_a, _b);
    }

    /// <summary>
    /// Angle about the up axis turning _from onto _to (as a positive Y rotation turns forward to
    /// right), in [0, 360). Heights are ignored.
    /// </summary>
    public static float UpAngle(Vector3 _from, Vector3 _to)
    {
        double cross = _from.z * _to.x - _from.x * _to.z;
        double dot = _from.x * _to.x + _from.z * _to.z;
        float angle = (float)(Math.Atan2(cross, dot) * 180.0 / Math.PI);
        if (angle < 0f)
        {
            angle += 360f;
        }
        return angle;
    }
}
