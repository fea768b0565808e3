/*
 * Holds grid-cell data for a tile of type T: the tile, its width and height, whether the cell
 * exists, and an edge flag and edge id for each direction. The constructor seeds both maps with
 * EAST, WEST, NORTH and SOUTH, so indexing those keys on a new cell does not throw. A new cell
 * starts as not existing.
 */
using System.Collections.Generic;
using UnityEngine;

namespace cynoro.world
{
    public abstract class Cell<T> : ICell where T : UnityEngine.Object
    {
        public T Tile { get; set; }
        /// <summary>
        /// Width and Height are set only by the constructor.
        /// </summary>
        public float Width { get; private set; }
        public float Height { get; private set; }
        public bool Exists { get; set; }
        
        public Dictionary<CardinalDirection, bool> HasEdge { get; set; }

        public Dictionary<CardinalDirection, int> EdgeIDs { get; set; }

        public Cell(T tile, float width, float height)
        {
            EdgeIDs = new Dictionary<CardinalDirection, int>();
            EdgeIDs.Add(CardinalDirection.EAST, 0);
            EdgeIDs.Add(CardinalDirection.WEST, 0);
            EdgeIDs.Add(CardinalDirection.NORTH, 0);
            EdgeIDs.Add(CardinalDirection.SOUTH, 0);

            HasEdge = new Dictionary<CardinalDirection, bool>();
            HasEdge.Add(CardinalDirection.EAST, false);
            HasEdge.Add(CardinalDirection.WEST, false);
            HasEdge.Add(CardinalDirection.NORTH, false);
            HasEdge.Add(CardinalDirection.SOUTH, false);

            Exists = false;

            Tile = tile;
            Width = width;
            Height = height;
        }
    }
}
