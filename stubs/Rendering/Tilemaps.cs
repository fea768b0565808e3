// Stand-in for Unity's Grid and Tilemaps (Tilemap, TileBase, Tile): tiles kept by cell, nothing drawn.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Tilemaps;

namespace UnityEngine {
	public class Grid : Behaviour {
		[SerializeField] private Vector3 m_CellSize = new Vector3(1f, 1f, 0f);
		public Vector3 cellSize { get => m_CellSize; set => m_CellSize = value; }
	}
}

namespace UnityEngine.Tilemaps {
	public abstract class TileBase : ScriptableObject { }

	public class Tile : TileBase {
		[SerializeField] private Sprite m_Sprite;
		public Sprite sprite { get => m_Sprite; set => m_Sprite = value; }
	}

	public sealed class Tilemap : Behaviour {
		// The tiles by cell in serialized lists, so that Instantiate copies them.
		[SerializeField] private List<Vector3Int> m_Positions = new List<Vector3Int>();
		[SerializeField] private List<TileBase> m_Tiles = new List<TileBase>();
		private Dictionary<Vector3Int, int> index; // rebuilt from the lists when null (also in a copy)
		private Dictionary<Vector3Int, int> cells => index ??= m_Positions.Select((p, i) => (p, i)).ToDictionary(e => e.p, e => e.i);

		// The parent Grid's.
		public Vector3 cellSize => GetComponentInParent<Grid>() is Grid grid ? grid.cellSize : new Vector3(1f, 1f, 0f);

		// The cells that hold tiles, max excluded (zero when empty).
		public BoundsInt cellBounds {
			get {
				if (m_Positions.Count == 0) return new BoundsInt();
				Vector3Int min = m_Positions.Aggregate(Vector3Int.Min), max = m_Positions.Aggregate(Vector3Int.Max);
				return new BoundsInt(min, max - min + Vector3Int.one);
			}
		}
		public Vector3Int origin => cellBounds.position;

		public TileBase GetTile(Vector3Int position) => cells.TryGetValue(position, out int i) ? m_Tiles[i] : null;

		// A null tile clears the cell.
		public void SetTile(Vector3Int position, TileBase tile) {
			if (cells.TryGetValue(position, out int i)) {
				if (tile != null) {
					m_Tiles[i] = tile;
					return;
				}
				m_Positions.RemoveAt(i);
				m_Tiles.RemoveAt(i);
				index = null;
			}
			else if (tile != null) {
				cells[position] = m_Positions.Count;
				m_Positions.Add(position);
				m_Tiles.Add(tile);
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
