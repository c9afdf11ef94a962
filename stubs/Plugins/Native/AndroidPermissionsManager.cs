// Stands in for the device's runtime permissions (Android 6 and later): the user answers each request,
// allowing it unless the setting GAME_DENY_PERMISSIONS is 1; an answer is kept for the run.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class AndroidPermissionsManager
{
    static readonly HashSet<string> ms_granted = new HashSet<string>();

    public static bool IsPermissionGranted(string permission)
    {
        return ms_granted.Contains(permission);
    }

    public static void RequestPermission(string permission)
    {
        bool allow = Environment.GetEnvironmentVariable("GAME_DENY_PERMISSIONS") != "1";
        if (allow)
            ms_granted.Add(permission);
        Debug.Log(string.Format("Permission {0}: {1}", permission, allow ? "granted" : "denied"));
    }
}
