/*
 * Holds a bool intersection flag plus one float delta per line, lhs and rhs.
 */
namespace framework.math {
    using framework.math;

    public struct LineIntersectionResult {
        public bool intersection;
        public float intersection_delta_lhs;
        public float intersection_delta_rhs;
    }
}
