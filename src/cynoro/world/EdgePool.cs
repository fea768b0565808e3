/*
 * Traces the outline of a Map's occupied cells into a list of Edge segments, merging runs of
 * collinear cell sides into single long edges. populate walks rows from the lowest y upward and
 * columns from the left, so each cell's southern and western neighbours are visited first and
 * their edges can be lengthened instead of duplicated. Each cell records, per direction, the list
 * index of its edge. Afterwards every edge is shifted by the map origin, and north and west edges
 * are reversed so each right-hand normal points away from its cell.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using framework.utilities;

namespace cynoro.world {
    public class EdgePool : IEnumerable {
        /// <summary>
        /// Edges are addressed by position here. The EdgeIDs stored in each cell are indices into
        /// this list, so entries must not be removed or reordered.
        /// </summary>
        private List<Edge> edges;
        private Guid uuid;

        public List<Edge> Edges { get { return edges; } }
        public Guid UUID { get { return uuid; } }

        public EdgePool(Map map) {
            edges = new List<Edge>();
            uuid = Guid.NewGuid();

            // The scanned area starts at cell (0, 0) and spans the whole map, so populate's index
            // (i * w) + j is a plain row-major index into Map.Cells.
            BoundsInt area = new BoundsInt();
            area.x = 0;
            area.y = 0;
            area.size = new Vector3Int(map.Width, map.Height, 0);

            populate(map, area.x, area.y, area.size.x, area.size.y);

            // Edges are built relative to the grid corner, and this loop adds the map Origin to
            // both ends. For example, an edge from (0, 0) to (2, 0) with Origin (-3, 1, 0) becomes
            // (-3, 1) to (-1, 1).
            for(int i = 0; i < edges.Count; i++) {
                Edge edge = edges[i];
                edge.start = new Vector2(
                    edges[i].start.x + map.Origin.x,
                    edges[i].start.y + map.Origin.y
                );

                edge.end = new Vector2(
                    edges[i].end.x + map.Origin.x,
                    edges[i].end.y + map.Origin.y
                );

                // Until this point every edge runs toward increasing x or y. Reversing north and
                // west edges makes each cell's outline run counter-clockwise, so the right-hand
                // normal points outward. South (1, 0) gives (0, -1), east (0, 1) gives (1, 0),
                // reversed north (-1, 0) gives (0, 1), and reversed west (0, -1) gives (-1, 0).
                if(edge.edge_location_relative_to_cell == CardinalDirection.NORTH || edge.edge_location_relative_to_cell == CardinalDirection.WEST) {
                    edge.invert();
                }

                edges[i] = edge;
            }
        }
        
        /// <summary>
        /// An occupied cell gets an edge on a side when the neighbour across it is outside the area
        /// or empty. Take two occupied cells side by side with nothing else. The left cell creates
        /// west, south and north edges. The right cell adds an east edge and lengthens the left
        /// cell's south and north edges, giving four edges in all.
        /// </summary>
        private void populate(Map m, int sx, int sy, int w, int h) {
            // These are the first index and one past the last index of the area, which are 0 and w
            // * h when sx and sy are zero.
            int top_left = sx + sy * w;
            int bottom_right = top_left + w * h;

            for(int i = sy; i < sy + h; i++) {
                for(int j = sx; j < sx + w; j++) {
                    int current = (i * w) + j;
                    // A neighbour outside the area gets a sentinel index: top_left - 1 below the
                    // range, or bottom_right + 1 above it. The range checks below catch the
                    // sentinel before Cells is indexed.
                    int bottom = (i - 1) < sy ? top_left - 1 : ((i - 1) * w) + j;
                    int top = (i + 1) >= sy + h ? bottom_right + 1 : ((i + 1) * w) + j;
                    int left = (j - 1) < sx ? top_left - 1 : (i * w) + (j - 1);
                    int right = (j + 1) >= sx + w ? bottom_right + 1 : (i * w) + (j + 1);

                    if(m.Cells[current].Exists) {
                        if(left < top_left || !m.Cells[left].Exists) {
                            // West and east edges continue the edge of the cell below, and south
                            // and north edges continue the edge of the cell to the left. A
                            // sentinel is turned into -1 so the setup method knows there is no
                            // such cell.
                            setupWestDirection(m, current, bottom < top_left ? -1 : bottom, w);
                        }

                        if(right >= bottom_right || !m.Cells[right].Exists) {
                            setupEastDirection(m, current, bottom < top_left ? -1 : bottom, w);
                        }

                        if(bottom < top_left || !m.Cells[bottom].Exists) {
                            setupSouthDirection(m, current, left < top_left ? -1 : left, w);
                        }

                        if(top >= bottom_right || !m.Cells[top].Exists) {
                            setupNorthDirection(m, current, left < top_left ? -1 : left, w);
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// If the cell below already owns a west edge, that edge is lengthened by one CellHeight
        /// and shared with this cell. Otherwise a new one-cell edge is added on the cell's left
        /// side and its index is recorded. The other three setup methods follow the same pattern
        /// for their own side and neighbour.
        /// </summary>
        private void setupWestDirection(Map m, int currentIndex, int southernIndex, int width) {
            const CardinalDirection direction = CardinalDirection.WEST;

            if(southernIndex != -1 && m.Cells[southernIndex].HasEdge[direction]) {
                Edge edge = edges[m.Cells[southernIndex].EdgeIDs[direction]];
                edge.end = new Vector2(edge.end.x, edge.end.y + m.CellHeight);
                edges[m.Cells[southernIndex].EdgeIDs[direction]] = edge;
                m.Cells[currentIndex] = assignEdge(m.Cells[currentIndex], m.Cells[southernIndex].EdgeIDs[direction], direction);
            } else {
                Edge edge = new Edge();

                // Recovers the column and row from the row-major index; for example, index 7 with
                // width 5 gives x = 2 and y = 1.
                int x = currentIndex % width;
                int y = currentIndex / width;

                edge.start = new Vector2(x * m.CellWidth, y * m.CellHeight);
                edge.end = new Vector2(edge.start.x, edge.start.y + m.CellHeight);
                edge.edge_location_relative_to_cell = direction;

                int index = edges.Count;
                edges.Add(edge);
                m.Cells[currentIndex] = assignEdge(m.Cells[currentIndex], index, direction);
            }
        }

        private void setupEastDirection(Map m, int currentIndex, int southernIndex, int width) {
            const CardinalDirection direction = CardinalDirection.EAST;

            if(southernIndex != -1 && m.Cells[southernIndex].HasEdge[direction]) {
                Edge edge = edges[m.Cells[southernIndex].EdgeIDs[direction]];
                edge.end = new Vector2(edge.end.x, edge.end.y + m.CellHeight);
                edges[m.Cells[southernIndex].EdgeIDs[direction]] = edge;
                m.Cells[currentIndex] = assignEdge(m.Cells[currentIndex], m.Cells[southernIndex].EdgeIDs[direction], direction);
            } else {
                Edge edge = new Edge();

                int x = currentIndex % width;
                int y = currentIndex / width;

                edge.start = new Vector2((x + 1) * m.CellWidth, y * m.CellHeight);
                edge.end = new Vector2(edge.start.x, edge.start.y + m.CellHeight);
                edge.edge_location_relative_to_cell = direction;

                int index = edges.Count;
                edges.Add(edge);
                m.Cells[currentIndex] = assignEdge(m.Cells[currentIndex], index, direction);
            }
        }

        private void setupNorthDirection(Map m, int currentIndex, int westernIndex, int width) {
            const CardinalDirection direction = CardinalDirection.NORTH;
            if(westernIndex != -1 && m.Cells[westernIndex].HasEdge[direction]) {
                Edge edge = edges[m.Cells[westernIndex].EdgeIDs[direction]];
                edge.end = new Vector2(edge.end.x + m.CellWidth, edge.end.y);
                edges[m.Cells[westernIndex].EdgeIDs[direction]] = edge;
                m.Cells[currentIndex] = assignEdge(m.Cells[currentIndex], m.Cells[westernIndex].EdgeIDs[direction], direction);
            } else {
                Edge edge = new Edge();

                int x = currentIndex % width;
                int y = currentIndex / width;

                edge.start = new Vector2(x * m.CellWidth, (y + 1) * m.CellHeight);
                edge.end = new Vector2(edge.start.x + m.CellWidth, edge.start.y);
                edge.edge_location_relative_to_cell = direction;

                int index = edges.Count;
                edges.Add(edge);
                m.Cells[currentIndex] = assignEdge(m.Cells[currentIndex], index, direction);
            }
        }

        private void setupSouthDirection(Map m, int currentIndex, int westernIndex, int width) {
            const CardinalDirection direction = CardinalDirection.SOUTH;
            if(westernIndex != -1 && m.Cells[westernIndex].HasEdge[direction]) {
                Edge edge = edges[m.Cells[westernIndex].EdgeIDs[direction]];
                edge.end = new Vector2(edge.end.x + m.CellWidth, edge.end.y);
                edges[m.Cells[westernIndex].EdgeIDs[direction]] = edge;
                m.Cells[currentIndex] = assignEdge(m.Cells[currentIndex], m.Cells[westernIndex].EdgeIDs[direction], direction);
            } else {
                Edge edge = new Edge();

                int x = currentIndex % width;
                int y = currentIndex / width;

                edge.start = new Vector2(x * m.CellWidth, y * m.CellHeight);
                edge.end = new Vector2(edge.start.x + m.CellWidth, edge.start.y);
                edge.edge_location_relative_to_cell = direction;

                int index = edges.Count;
                edges.Add(edge);
                m.Cells[currentIndex] = assignEdge(m.Cells[currentIndex], index, direction);
            }
        }

        /// <summary>
        /// The returned cell is stored back into Map.Cells by the callers, so the map's cells keep
        /// this pool's edge indices after construction.
        /// </summary>
        private ICell assignEdge(ICell cell, int edgeID, CardinalDirection direction) {
            cell.EdgeIDs[direction] = edgeID;
            cell.HasEdge[direction] = true;
            return cell;
        }

        /// <summary>
        /// Enumerates a copy of the list taken at this call, so later changes to Edges do not
        /// affect it. The Edge objects themselves are shared, not copied.
        /// </summary>
        public IEnumerator GetEnumerator() {
            return new Enumerator<Edge>(edges.ToArray());
        }
    }
}
