// Stand-in for Unity's UnityEngine.Random (core module): only the members this project uses.
namespace UnityEngine
{
    /// <summary>Global pseudo-random numbers from a small xorshift128 generator, always started
    /// from seed 0, so every run draws the same sequence.</summary>
    public static class Random
    {
        static uint s0, s1, s2, s3;

        static Random()
        {
            s0 = 0u;
            s1 = s0 * 1812433253u + 1u;
            s2 = s1 * 1812433253u + 1u;
            s3 = s2 * 1812433253u + 1u;
        }

        static uint NextUInt()
        {
            uint t = s0 ^ (s0 << 11);
            s0 = s1; s1 = s2; s2 = s3;
            s3 = s3 ^ (s3 >> 19) ^ t ^ (t >> 8);
            return s3;
        }

        /// <summary>A float in [0, 1], both ends included.</summary>
        public static float value => (NextUInt() & 0x007FFFFFu) / 8388607f;

        /// <summary>A float in [minInclusive, maxInclusive].</summary>
        public static float Range(float minInclusive, float maxInclusive)
        {
            float t = value;
            return minInclusive + (maxInclusive - minInclusive) * t;
        }

        /// <summary>A random opaque colour: red, green and blue each drawn from value.</summary>
        public static Color ColorHSV() => new Color(value, value, value, 1f);
    }
}
