// Stand-in for Unity's UnityEngine.GeometryUtility (core module): only the members this project uses.
namespace UnityEngine
{
    public static class GeometryUtility
    {
        /// <summary>Smallest axis-aligned box around the positions, each first moved by transform
        /// (as a point).</summary>
        public static Bounds CalculateBounds(Vector3[] positions, Matrix4x4 transform)
        {
            Vector3 min = transform.MultiplyPoint3x4(positions[0]), max = min;
            foreach (Vector3 position in positions)
            {
                Vector3 p = transform.MultiplyPoint3x4(position);
                min = Vector3.Min(min, p);
                max = Vector3.Max(max, p);
            }
            Bounds bounds = new Bounds();
            bounds.SetMinMax(min, max);
            return bounds;
        }
    }
}
