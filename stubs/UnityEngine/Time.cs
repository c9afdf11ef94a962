// Engine stand-in: Unity's Time, simulated: every frame lasts 1/30 s.
namespace UnityEngine
{
    /// <summary>
    /// realtimeSinceStartup counts frames, not real time; no timeScale exists.
    /// </summary>
    public static class Time
    {
        internal const float frameLength = 1f / 30f;

        public static float fixedDeltaTime = 0.02f;
        public static float deltaTime { get { return frameLength; } }
        public static float time { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static int frameCount { get; private set; }

        internal static void Advance()
        {
            time += deltaTime;
            realtimeSinceStartup += frameLength;
            frameCount++;
        }
    }
}
