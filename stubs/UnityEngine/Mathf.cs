// Engine stand-in: Unity's Mathf.
using System;

namespace UnityEngine
{
    public static class Mathf
    {
        public const float PI = (float)Math.PI;
        public const float Deg2Rad = PI / 180f;
        public const float Rad2Deg = 180f / PI;

        public static float Abs(float f) { return Math.Abs(f); }
        public static float Sin(float f) { return (float)Math.Sin(f); }
        public static float Cos(float f) { return (float)Math.Cos(f); }
        public static int Max(int a, int b) { return a > b ? a : b; }
        public static float Round(float f) { return (float)Math.Round(f); }
        public static int RoundToInt(float f) { return (int)Math.Round(f); }
        public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }
        public static float Clamp(float v, float min, float max) { return v < min ? min : (v > max ? max : v); }
        public static float Clamp01(float v) { return Clamp(v, 0f, 1f); }
        /// <summary>
        /// A difference of exactly 180 degrees gives -180 here (180 + 540 = 720, 720 % 360 = 0, 0 -
        /// 180 = -180), where Unity's DeltaAngle gives 180.
        /// </summary>
        public static float DeltaAngle(float current, float target) { return ((target - current) % 360f + 540f) % 360f - 180f; }
    }
}
