// Stand-in for Unity's UnityEngine.Mathf (core module): only the members this project uses.
using System;

namespace UnityEngine
{
    /// <summary>Float math helpers with Unity's semantics (Sign(0) is 1).</summary>
    public static class Mathf
    {
        public const float Deg2Rad = (float)Math.PI / 180f;
        /// <summary>Smallest positive float (Unity's value on desktop platforms).</summary>
        public static readonly float Epsilon = float.Epsilon;

        public static float Min(float a, float b) => a < b ? a : b;
        public static float Max(float a, float b) => a > b ? a : b;

        public static float Pow(float f, float p) => (float)Math.Pow(f, p);

        /// <summary>1 for zero or positive, -1 for negative.</summary>
        public static float Sign(float f) => f >= 0f ? 1f : -1f;

        public static float Clamp01(float value)
        {
            if (value < 0f) return 0f;
            if (value > 1f) return 1f;
            return value;
        }
    }
}
