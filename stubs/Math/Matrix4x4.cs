// Stand-in for Unity's UnityEngine.Matrix4x4 (core module): only the members this project uses.
namespace UnityEngine
{
    /// <summary>A transform matrix, kept as where it takes the x, y and z axes (only identity is
    /// made here, so there is no offset).</summary>
    public struct Matrix4x4
    {
        Vector3 xAxis, yAxis, zAxis;

        public static Matrix4x4 identity => new Matrix4x4 { xAxis = Vector3.right, yAxis = Vector3.up, zAxis = Vector3.forward };

        /// <summary>Transforms a point: each axis scaled by the point's coordinate.</summary>
        public Vector3 MultiplyPoint3x4(Vector3 point) => xAxis * point.x + yAxis * point.y + zAxis * point.z;
    }
}
