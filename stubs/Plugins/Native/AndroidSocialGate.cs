// Stands in for the native-services plug-in's share gate: a share writes the picture to a file (setting GAME_SHARE_DIR) and prints it.
using System;
using System.IO;
using UnityEngine;

public static class AndroidSocialGate
{
    static int ms_count = 0;

    public static void StartShareIntent(string caption, string message, Texture2D texture, string facebookOnly = "")
    {
        string dir = Environment.GetEnvironmentVariable("GAME_SHARE_DIR");
        if (string.IsNullOrEmpty(dir))
            dir = Path.GetTempPath();
        Directory.CreateDirectory(dir);

        // The stand-in texture has no pixels, so the picture file is empty.
        ++ms_count;
        string file = Path.Combine(dir, string.Format("share_{0}_{1}.png", Environment.ProcessId, ms_count));
        File.WriteAllBytes(file, new byte[0]);

        Debug.Log(string.Format("Share: {0} {1} {2}", caption, message, file));
    }
}
