using UnityEngine;

namespace framework.utilities.extensions {
    public static class VectorExtensions {
        /// <summary>
        /// Keeps x and y and drops z.
        /// </summary>
        public static Vector2 to2DXY(this Vector3 vector) {
            return new Vector2(vector.x, vector.y);
        }
    }
}
