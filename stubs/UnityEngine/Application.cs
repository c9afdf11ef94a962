// Engine stand-in: Unity's Application. The version comes from the GAME_APP_VERSION setting.
using System;

namespace UnityEngine
{
    public static class Application
    {
        public static int targetFrameRate { get; set; } = -1;
        /// <summary>
        /// Fixed here; Unity reports the real platform and system language.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }
        public static string version { get { return Environment.GetEnvironmentVariable("GAME_APP_VERSION") ?? "1.0"; } }

        public static void OpenURL(string url) { Console.Out.WriteLine("OpenURL: " + url); }

        public static void Quit()
        {
            Console.Out.WriteLine("Application.Quit");
            Host.quitRequested = true;
        }
    }
}
