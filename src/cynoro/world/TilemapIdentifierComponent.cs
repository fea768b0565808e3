/*
 * Exposes an inspector-assigned TilemapType tag for a tilemap's GameObject, both as the value
 * itself and as its string form.
 */
using UnityEngine;

namespace cynoro.world {
    public class TilemapIdentifierComponent : MonoBehaviour {
        [SerializeField] private TilemapType UniqueIdentifier;

        public TilemapType TilemapIdentifier { get { return UniqueIdentifier; } }
        public string TilemapName { get { return UniqueIdentifier.ToString(); } }
    }
}
