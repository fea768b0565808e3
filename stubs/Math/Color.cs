// Stand-in for Unity's UnityEngine.Color (core module): only the members this project uses.
using System;

namespace UnityEngine
{
    /// <summary>RGBA colour with float components, normally 0..1.</summary>
    public struct Color : IEquatable<Color>
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

        public static Color red => new Color(1f, 0f, 0f, 1f);
        public static Color white => new Color(1f, 1f, 1f, 1f);

        /// <summary>Same four components (the tests compare colours).</summary>
        public bool Equals(Color other) => r == other.r && g == other.g && b == other.b && a == other.a;
    }
}
