/*
 * Turns a Tilemap's cell bounds into a flat array with one cell per position, marking positions
 * that hold a Tile as existing.
 */
using UnityEngine;
using UnityEngine.Tilemaps;

namespace cynoro.world {
    public static class TilemapParser {
        public static ICell[] parse(Tilemap tilemap) {
            BoundsInt bounds = tilemap.cellBounds;
            int w = bounds.size.x;
            int h = bounds.size.y;
            float cw = tilemap.cellSize.x;
            float ch = tilemap.cellSize.y;
            
            ICell[] cells = new TilemapCell[w * h];
            TileBase[] tileCells = tilemap.GetTilesBlock(bounds);

            for(int i = 0; i < w * h; i++) {
                // A tile of any other TileBase type fails this cast and counts as empty. Empty
                // cells are still created, so every index below w * h is filled.
                Tile t = tileCells[i] as Tile;
                if(t != null) {
                    cells[i] = new TilemapCell(t, cw, ch);
                    cells[i].Exists = true;
                } else {
                    cells[i] = new TilemapCell(null, cw, ch);
                    cells[i].Exists = false;
                }
            }

            return cells;
        }
    }
}
