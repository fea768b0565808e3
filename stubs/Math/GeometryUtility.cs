// Stand-in for Unity's UnityEngine.GeometryUtility (core module): only the members this project uses.
using System;

namespace UnityEngine
{
    public static class GeometryUtility
    {
        /// <summary>Smallest axis-aligned box holding every position after transforming it by
        /// transform (as a point: rotation, scale and translation).</summary>
        public static Bounds CalculateBounds(Vector3[] positions, Matrix4x4 transform)
        {
            if (positions == null) throw new ArgumentNullException(nameof(positions));
            if (positions.Length == 0) throw new ArgumentException("Zero-sized array is not allowed.", nameof(positions));
            Vector3 first = transform.MultiplyPoint3x4(positions[0]);
            Vector3 min = first, max = first;
            for (int i = 1; i < positions.Length; i++)
            {
                Vector3 p = transform.MultiplyPoint3x4(positions[i]);
                min = Vector3.Min(min, p);
                max = Vector3.Max(max, p);
            }
            Bounds bounds = new Bounds();
            bounds.SetMinMax(min, max);
            return bounds;
        }
    }
}
