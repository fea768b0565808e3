// Stand-in for Unity's UnityEngine.Matrix4x4 (core module): only the members this project uses.
namespace UnityEngine
{
    /// <summary>A transform matrix, kept as its affine part: where it takes the x, y and z axes,
    /// and the offset it adds to a point.</summary>
    public struct Matrix4x4
    {
        Vector3 xAxis, yAxis, zAxis, offset;

        public static Matrix4x4 identity => new Matrix4x4 { xAxis = Vector3.right, yAxis = Vector3.up, zAxis = Vector3.forward };

        /// <summary>Transforms a point: each axis scaled by the point's coordinate, plus the offset.</summary>
        public Vector3 MultiplyPoint3x4(Vector3 point) => xAxis * point.x + yAxis * point.y + zAxis * point.z + offset;
    }
}
