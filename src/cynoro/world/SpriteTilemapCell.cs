/*
 * A Cell over a SpriteRenderer tile; it adds nothing to the base.
 */
using UnityEngine;

namespace cynoro.world
{
    public class SpriteTilemapCell : Cell<SpriteRenderer>
    {
        public SpriteTilemapCell(SpriteRenderer tile, float width, float height) : base(tile, width, height)
        {
        }
    }
}
