// Stand-in for Unity's UnityEngine.BoundsInt (core module): only the members this project uses.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>A box of tilemap cells: position is its lowest cell and size the number of cells on
    /// each axis, so position + size lies just outside.</summary>
    public struct BoundsInt
    {
        public Vector3Int position;
        public Vector3Int size;

        public BoundsInt(Vector3Int position, Vector3Int size)
        {
            this.position = position;
            this.size = size;
        }

        public int x { get => position.x; set => position.x = value; }
        public int y { get => position.y; set => position.y = value; }

        /// <summary>Every cell in the box, x fastest, then y, then z.</summary>
        public IEnumerable<Vector3Int> allPositionsWithin => Cells(position, position + size);

        static IEnumerable<Vector3Int> Cells(Vector3Int from, Vector3Int to)
        {
            for (int z = from.z; z < to.z; z++)
                for (int y = from.y; y < to.y; y++)
                    for (int x = from.x; x < to.x; x++)
                        yield return new Vector3Int(x, y, z);
        }
    }
}
