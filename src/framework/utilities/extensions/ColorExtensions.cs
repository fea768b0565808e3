using UnityEngine;

namespace framework.utilities.extensions {
    public static class ColorExtensions {
        /// <summary>
        /// Moves each channel halfway towards white and keeps the alpha, e.g. (0.2, 0.4, 1.0)
        /// becomes (0.6, 0.7, 1.0).
        /// </summary>
        public static Color lighter(this Color color) {
            return new Color(
                color.r + (1.0f - color.r) * 0.5f,
                color.g + (1.0f - color.g) * 0.5f,
                color.b + (1.0f - color.b) * 0.5f,
                color.a);
        }
    }
}
