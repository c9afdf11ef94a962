// Engine stand-in: Unity's Screen, fixed at 1280 x 720.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
    }
}
