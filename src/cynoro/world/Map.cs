/*
 * Snapshots an IMapInformation into plain values when constructed. Width and Height are the size
 * of CellBounds in cells, and Cells is read once and kept.
 */
using UnityEngine;

namespace cynoro.world {
    public class Map {
        public ICell[] Cells { get; private set; }
        public int Width { get; private set; }
        public int Height { get; private set; }
        public float CellWidth { get; set; }
        public float CellHeight { get; set; }
        public Vector3Int Origin { get; private set; }

        public Map(IMapInformation mapInformation) {
            BoundsInt bounds = mapInformation.CellBounds;

            Width = bounds.size.x;
            Height = bounds.size.y;
            Cells = mapInformation.Cells;
            CellWidth = mapInformation.CellWidth;
            CellHeight = mapInformation.CellHeight;
            Origin = mapInformation.Origin;
        }
    }
}
