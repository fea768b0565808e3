// Stand-in for Unity's UnityEngine.Color (core module): only the members this project uses, plus its plain core.
using System;
using System.Globalization;

namespace UnityEngine
{
    /// <summary>RGBA colour with float components, normally 0..1.</summary>
    [Serializable]
    public struct Color : IEquatable<Color>, IFormattable
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

        public static Color red => new Color(1f, 0f, 0f, 1f);
        public static Color white => new Color(1f, 1f, 1f, 1f);

        /// <summary>Colour (alpha 1) of hue H, saturation S, value V, each 0..1. Without hdr the
        /// components are clamped to 0..1.</summary>
        public static Color HSVToRGB(float H, float S, float V, bool hdr)
        {
            Color result = white;
            if (S == 0f)
            {
                result.r = V; result.g = V; result.b = V;
            }
            else if (V == 0f)
            {
                result.r = 0f; result.g = 0f; result.b = 0f;
            }
            else
            {
                result.r = 0f; result.g = 0f; result.b = 0f;
                float h6 = H * 6f;
                int sector = (int)Math.Floor(h6);
                float frac = h6 - sector;
                float p = V * (1f - S);
                float q = V * (1f - S * frac);
                float t = V * (1f - S * (1f - frac));
                switch (sector)
                {
                    case -1: result.r = V; result.g = p; result.b = q; break;
                    case 0: result.r = V; result.g = t; result.b = p; break;
                    case 1: result.r = q; result.g = V; result.b = p; break;
                    case 2: result.r = p; result.g = V; result.b = t; break;
                    case 3: result.r = p; result.g = q; result.b = V; break;
                    case 4: result.r = t; result.g = p; result.b = V; break;
                    case 5: result.r = V; result.g = p; result.b = q; break;
                    case 6: result.r = V; result.g = t; result.b = p; break;
                }
                if (!hdr)
                {
                    result.r = Mathf.Clamp01(result.r);
                    result.g = Mathf.Clamp01(result.g);
                    result.b = Mathf.Clamp01(result.b);
                }
            }
            return result;
        }

        public override bool Equals(object other) => other is Color c && Equals(c);
        public bool Equals(Color other) => r == other.r && g == other.g && b == other.b && a == other.a;
        public override int GetHashCode() => r.GetHashCode() ^ (g.GetHashCode() << 2) ^ (b.GetHashCode() >> 2) ^ (a.GetHashCode() >> 1);

        public override string ToString() => ToString(null, null);
        /// <summary>"RGBA(1.000, 0.000, 0.000, 1.000)" by default (format F3, invariant culture).</summary>
        public string ToString(string format, IFormatProvider formatProvider)
        {
            if (string.IsNullOrEmpty(format)) format = "F3";
            if (formatProvider == null) formatProvider = CultureInfo.InvariantCulture.NumberFormat;
            return "RGBA(" + r.ToString(format, formatProvider) + ", " + g.ToString(format, formatProvider) + ", "
                + b.ToString(format, formatProvider) + ", " + a.ToString(format, formatProvider) + ")";
        }
    }
}
