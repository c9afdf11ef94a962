// Engine stand-in: Unity's Random, with a fixed seed so runs repeat.
namespace UnityEngine
{
    public static class Random
    {
        static System.Random s_random = new System.Random(12345);

        public static float value { get { return (float)s_random.NextDouble(); } }

        public static float Range(float min, float max) { return min + (max - min) * value; }

        // Max is exclusive, as in Unity.
        public static int Range(int min, int max) { return max <= min ? min : s_random.Next(min, max); }

        public static Vector3 insideUnitSphere
        {
            get
            {
                while (true)
                {
                    Vector3 v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
                    if (v.sqrMagnitude <= 1f)
                        return v;
                }
            }
        }
    }
}
