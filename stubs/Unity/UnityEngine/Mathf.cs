// Stand-in for the Unity engine (not the engine): the float helpers the game calls.
using System;

namespace UnityEngine
{
    public static class Mathf
    {
        public static float Abs(float f) { return Math.Abs(f); }

        public static int Min(int a, int b) { return a < b ? a : b; }

        /// <summary>The nearest whole number; a half goes to the even one.</summary>
        public static int RoundToInt(float f) { return (int)Math.Round(f); }

        internal static float Clamp01(float f) { return f < 0f ? 0f : f > 1f ? 1f : f; }

        internal static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
    }
}
