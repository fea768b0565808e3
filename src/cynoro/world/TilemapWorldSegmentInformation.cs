/*
 * Describes one Tilemap as a world segment, evaluating every property on each read. mapInformation
 * returns a new wrapper each time, and identifier is null when the GameObject has no
 * TilemapIdentifierComponent.
 */
using UnityEngine;
using UnityEngine.Tilemaps;

namespace cynoro.world {
    public class TilemapWorldSegmentInformation : IWorldSegmentInformation {
        private Tilemap tilemap;

        public TilemapIdentifierComponent identifier { get { return tilemap.GetComponent<TilemapIdentifierComponent>(); } }
        public GameObject gameObject { get { return tilemap.gameObject; } }
        public IMapInformation mapInformation { get { return new TilemapMapInformation(tilemap); } }

        public TilemapWorldSegmentInformation(Tilemap tilemap) {
            this.tilemap = tilemap;
        }
    }
}
