/*
 * Two plain min/max pairs, one float and one int, each reporting half its span as Level and the
 * full span as Window.
 */
using UnityEngine;

namespace framework.math
{
    public class MinMaxFloat
    {
        public MinMaxFloat()
        {
            this.Min = 0.0f;
            this.Max = 1.0f;
        }

        public MinMaxFloat(float min, float max)
        {
            this.Min = min;
            this.Max = max;
        }

        public float Min { get; set; }
        public float Max { get; set; } = 1.0f;
        /// <summary>
        /// Half the span, not the midpoint: Min 2 and Max 6 give 2.
        /// </summary>
        public float Level => (this.Max - this.Min) * 0.5f;
        /// <summary>
        /// The int cast truncates the span, so 0 to 2.7 gives 2.
        /// </summary>
        public float Window => (int)(this.Max - this.Min);

    }

    public class MinMaxInt
    {
        public MinMaxInt()
        {
            this.Min = 0;
            this.Max = 1;
        }

        public MinMaxInt(int min, int max)
        {
            this.Min = min;
            this.Max = max;
        }

        public int Min { get; set; }
        public int Max { get; set; } = 1;
        /// <summary>
        /// A span of 7 gives 3.5, truncated to 3.
        /// </summary>
        public int Level => (int)((this.Max - this.Min) * 0.5f);
        public int Window => this.Max - this.Min;
    }
}
