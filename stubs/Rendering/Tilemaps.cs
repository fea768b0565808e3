// Stand-in for Unity's Grid and Tilemaps (Tilemap, TileBase, Tile): tiles kept by cell, nothing drawn.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Grid : Behaviour { }
}

namespace UnityEngine.Tilemaps {
	public abstract class TileBase : ScriptableObject { }

	public class Tile : TileBase {
		public Sprite sprite { get; set; }
	}

	public sealed class Tilemap : Behaviour {
		// The tiles by cell in serialized lists, so that Instantiate copies them.
		[SerializeField] private List<Vector3Int> positions = new List<Vector3Int>();
		[SerializeField] private List<TileBase> tiles = new List<TileBase>();
		private Dictionary<Vector3Int, int> index; // rebuilt from the lists when null (also in a copy)
		private Dictionary<Vector3Int, int> cells => index ??= positions.Select((p, i) => (p, i)).ToDictionary(e => e.p, e => e.i);

		// Every Grid's cells are 1 x 1 here.
		public Vector3 cellSize => new Vector3(1f, 1f, 0f);

		// The cells that hold tiles, max excluded (zero when empty).
		public BoundsInt cellBounds {
			get {
				if (positions.Count == 0) return new BoundsInt();
				Vector3Int min = positions.Aggregate(Vector3Int.Min), max = positions.Aggregate(Vector3Int.Max);
				return new BoundsInt(min, max - min + Vector3Int.one);
			}
		}
		public Vector3Int origin => cellBounds.position;

		public TileBase GetTile(Vector3Int position) => cells.TryGetValue(position, out int i) ? tiles[i] : null;

		// A null tile clears the cell.
		public void SetTile(Vector3Int position, TileBase tile) {
			if (cells.TryGetValue(position, out int i)) {
				if (tile != null) {
					tiles[i] = tile;
					return;
				}
				positions.RemoveAt(i);
				tiles.RemoveAt(i);
				index = null;
			}
			else if (tile != null) {
				cells[position] = positions.Count;
				positions.Add(position);
				tiles.Add(tile);
			}
		}

		// Every cell of bounds, x first, then y, then z; null where there is no tile.
		public TileBase[] GetTilesBlock(BoundsInt bounds) {
			var result = new List<TileBase>();
			foreach (Vector3Int p in bounds.allPositionsWithin) result.Add(GetTile(p));
			return result.ToArray();
		}
	}
}
