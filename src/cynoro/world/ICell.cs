/*
 * Describes a grid cell by its size, an existence flag, and per-direction maps of edge presence
 * and edge IDs.
 */
using System.Collections.Generic;

namespace cynoro.world
{
    public interface ICell
    {
        public float Width { get; }
        public float Height { get; }
        public bool Exists { get; set; }
        public Dictionary<CardinalDirection, bool> HasEdge { get; set; }
        public Dictionary<CardinalDirection, int> EdgeIDs { get; set; }
    }
}
