/*
 * Links a segment's tilemap identifier component, its GameObject and its map information.
 */
using UnityEngine;

namespace cynoro.world
{
    public interface IWorldSegmentInformation {
        public TilemapIdentifierComponent identifier { get; }
        public GameObject gameObject { get; }
        public IMapInformation mapInformation { get; }
    }
}
