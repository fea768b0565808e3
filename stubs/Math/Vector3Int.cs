// Stand-in for Unity's UnityEngine.Vector3Int (core module): only the members this project uses.
using System;

namespace UnityEngine
{
    /// <summary>3D integer vector (tilemap cells); a dictionary key, compared exactly.</summary>
    public struct Vector3Int : IEquatable<Vector3Int>
    {
        public int x;
        public int y;
        public int z;

        public Vector3Int(int x, int y, int z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3Int one => new Vector3Int(1, 1, 1);

        public static Vector3Int Min(Vector3Int a, Vector3Int b) =>
            new Vector3Int(Math.Min(a.x, b.x), Math.Min(a.y, b.y), Math.Min(a.z, b.z));
        public static Vector3Int Max(Vector3Int a, Vector3Int b) =>
            new Vector3Int(Math.Max(a.x, b.x), Math.Max(a.y, b.y), Math.Max(a.z, b.z));

        public static Vector3Int operator +(Vector3Int a, Vector3Int b) => new Vector3Int(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3Int operator -(Vector3Int a, Vector3Int b) => new Vector3Int(a.x - b.x, a.y - b.y, a.z - b.z);

        public bool Equals(Vector3Int other) => x == other.x && y == other.y && z == other.z;
        /// <summary>
        /// Per-process HashCode.Combine values, unlike Unity's fixed hash formula.
        /// </summary>
        public override int GetHashCode() => HashCode.Combine(x, y, z);
    }
}
