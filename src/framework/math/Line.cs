/*
 * Stores a 2D line segment as a serialized two-point array and derives its direction, midpoint and
 * intersection with another segment. The start and end properties read and write that same array.
 */
using UnityEngine;

namespace framework.math
{
    [System.Serializable]
    public class Line
    {
        const int LINE_POINT_COUNT = 2;
        const int START_INDEX = 0;
        const int END_INDEX = 1;

        /// <summary>
        /// Always holds two points, index 0 for start and 1 for end; both constructors fill it.
        /// </summary>
        [SerializeField] Vector2[] cached_points;
        
        public Vector2 start
        {
            get => points[START_INDEX];
            set => points[START_INDEX] = value;
        }
        public Vector2 end
        {
            get => this.points[END_INDEX];
            set => this.points[END_INDEX] = value;
        }
        public Vector2 direction => this.end - this.start;
        public Vector2 center => ((this.end - this.start) * 0.5f) + this.start;
        /// <summary>
        /// Returns the backing array itself, so writing one of its elements moves start or end.
        /// </summary>
        public Vector2[] points => this.cached_points;

        public Line()
        {
            this.cached_points = new Vector2[] { Vector2.zero, Vector2.zero };
        }

        public Line(Vector2 start, Vector2 end)
        {
            this.cached_points = new Vector2[] { start, end };
        }

        public void invert()
        {
            var tmp = this.start;
            this.start = this.end;
            this.end = tmp;
        }

        /// <summary>
        /// Solves start + s*direction = other.start + t*other.direction with 2D cross products,
        /// where s is the fraction along this segment and t the fraction along other. Example:
        /// (0,0)-(2,0) against (1,-1)-(1,1) gives denominator 4, t 0.5 and s 0.5, which meet at
        /// (1,0).
        /// </summary>
        public LineIntersectionResult intersect(Line other)
        {
            LineIntersectionResult result = default(LineIntersectionResult);

            Vector2 this_direction = this.direction;
            Vector2 other_direction = other.direction;
            
            float denominator = this_direction.x * other_direction.y - this_direction.y * other_direction.x;
            float t = ((this.start.y - other.start.y) * this_direction.x - (this.start.x - other.start.x) * this_direction.y) / denominator;
            // Parallel segments make the denominator zero and t infinite. Collinear ones give NaN
            // instead, which passes this check but fails every comparison below, so intersection
            // is still false.
            if (float.IsInfinity(t)) {
                result.intersection_delta_lhs = float.PositiveInfinity;
                result.intersection_delta_rhs = float.PositiveInfinity;
                result.intersection = false;
                return result;
            }

            float s = ((this.start.y - other.start.y) * other_direction.x - (this.start.x - other.start.x) * other_direction.y) / denominator;

            result.intersection_delta_rhs = t;
            result.intersection_delta_lhs = s;
            // The bounds are strict, so touching at an endpoint does not count as an intersection.
            result.intersection = t < 1.0f && t > 0.0f && s < 1.0f && s > 0.0f;
            return result;
        }
    }
}
