// Stand-in for Unity's UnityEngine.Matrix4x4 (core module): only the members this project uses.
namespace UnityEngine
{
    /// <summary>A transform matrix, kept as where it takes the x, y and z axes and the
    /// origin.</summary>
    public struct Matrix4x4
    {
        internal Vector3 xAxis, yAxis, zAxis, offset;

        /// <summary>Transforms a point: each axis scaled by the point's coordinate, then the
        /// offset added.</summary>
        public Vector3 MultiplyPoint3x4(Vector3 point) => xAxis * point.x + yAxis * point.y + zAxis * point.z + offset;
    }
}
