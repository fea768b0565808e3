/*
 * Wraps a Line segment as one side of a grid cell and derives a normal for it. The normal is
 * computed from the segment's direction the first time it is read and then cached in _normal.
 * Later changes to start, end or orientation do not refresh that cached value, so the edge should
 * be in its final state before normal is first read.
 */
using UnityEngine;
using framework.math;

namespace cynoro.world {
    public class Edge {
        private Line _line;
        private Vector2 _normal;

        /// <summary>
        /// Which side of its cell this edge lies on. calculateNormal returns zero for any value
        /// other than the four cardinal directions.
        /// </summary>
        public CardinalDirection edge_location_relative_to_cell;

        public Line line { get { return _line; } }

        public Vector2 start {
            get { return _line.start; }
            set {
                _line.start = value;
            }
        }

        public Vector2 end {
            get { return _line.end; }
            set {
                _line.end = value;
            }
        }

        public Vector2 direction {
            get { return _line.direction; }
        }

        public Vector2 center {
            get { return _line.center; }
        }

        /// <summary>
        /// A zero _normal also means "not yet computed". An edge whose computed normal is zero,
        /// such as a zero-length line or an unlisted side, recomputes it on every read.
        /// </summary>
        public Vector2 normal {
            get {
                if(_normal == Vector2.zero) { _normal = calculateNormal(); }
                return _normal;
            }
            private set {
                _normal = value;
            }
        }

        public Edge() {
            _line = new Line();
            _normal = Vector2.zero;
        }

        public Edge(Vector2 s, Vector2 e) {
            _line = new Line(s, e);
            _normal = Vector2.zero;
        }

        public void invert() {
            _line.invert();
        }

        /// <summary>
        /// Every listed side uses the right-hand normal (dy, -dx). For example, a direction of (1,
        /// 0) gives (0, -1), and a direction of (0, 1) gives (1, 0).
        /// </summary>
        private Vector2 calculateNormal() {
            Vector2 direction = _line.direction;
            switch(edge_location_relative_to_cell) {
                case CardinalDirection.NORTH:
                case CardinalDirection.SOUTH:
                case CardinalDirection.EAST:
                case CardinalDirection.WEST:
                    return calculateRightHandNormal(direction);
            }

            return Vector2.zero;
        }

        private Vector2 calculateLeftHandNormal(Vector2 direction) {
            return new Vector2(-direction.y, direction.x).normalized;
        }

        private Vector2 calculateRightHandNormal(Vector2 direction) {
            return new Vector2(direction.y, -direction.x).normalized;
        }
    }
}
