/*
 * A Cell over a Tilemaps Tile; its constructor only forwards to Cell.
 */
using UnityEngine;
using UnityEngine.Tilemaps;

namespace cynoro.world
{
    public class TilemapCell : Cell<Tile>
    {
        public TilemapCell(Tile tile, float width, float height) : base(tile, width, height)
        { }
    }  
}
