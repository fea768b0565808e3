/*
 * Describes a grid map by its cells, bounds, cell size and origin. TilemapMapInformation answers
 * each property by reading the wrapped Tilemap at the moment it is asked.
 */
using UnityEngine;
using UnityEngine.Tilemaps;

namespace cynoro.world {
    public interface IMapInformation {
        ICell[] Cells { get; }
        BoundsInt CellBounds { get; }
        float CellWidth { get; }
        float CellHeight { get; }
        Vector3Int Origin { get; }
    }

    public class TilemapMapInformation : IMapInformation {
        private Tilemap tilemap;

        /// <summary>
        /// Each read parses the whole tilemap again and returns a new array, which is why Map reads
        /// Cells once and keeps the result.
        /// </summary>
        public ICell[] Cells {
            get {
                return TilemapParser.parse(tilemap);
            }
        }

        public BoundsInt CellBounds {
            get {
                return tilemap.cellBounds;
            }
        }

        public float CellWidth {
            get {
                return tilemap.cellSize.x;
            }
        }

        public float CellHeight {
            get {
                return tilemap.cellSize.y;
            }
        }

        public Vector3Int Origin {
            get {
                return tilemap.origin;
            }
        }

        public TilemapMapInformation(Tilemap tilemap) {
            this.tilemap = tilemap;
        }
    }
}
