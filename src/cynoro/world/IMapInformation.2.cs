using UnityEngine;

namespace cynoro.world
{
    public interface IMapInformation
    {
        public ICell[] Cells { get; }
        /// <summary>
        /// CellBounds and Origin are in integer cell coordinates. CellWidth and CellHeight are
        /// float sizes.
        /// </summary>
        public BoundsInt CellBounds { get; }
        public float CellWidth { get; }
        public float CellHeight { get; }
        public Vector3Int Origin { get; }
    }
}
