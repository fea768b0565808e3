/*
 * Gives a ShadowCaster2D a world-space bounding box and reference points that
 * ShadowCaster2DTileMapPlayerAwereness tests the player against. Start reads the caster's private
 * m_ShapePath points by reflection and caches their bounds. TargetPoint picks, by
 * DisableShadowOver, a fixed corner, the center, or whichever of the min and max corners is
 * nearest to or farthest from Target.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.Experimental.Rendering.Universal;

namespace cynoro
{
    [RequireComponent(typeof(ShadowCaster2D))]
    public class ShadowCasterPlayerAwareness : MonoBehaviour
    {
        [SerializeField]
        private DisableShadowOver DisableShadowOver = DisableShadowOver.AABB_MAX;

        [Header("Debug")]
        [SerializeField]
        private bool ShowBounds;

        private ShadowCaster2D shadow_caster;
        private Bounds shadow_caster_bounds;
        
        /// <summary>
        /// The parent component sets this; only the closest and furthest modes read it.
        /// </summary>
        public Transform Target { get; set; }

        /// <summary>
        /// Looked up once for the type; the field is non-public, so the binding flags need
        /// NonPublic and Instance.
        /// </summary>
        static readonly FieldInfo s_shape_path_field = typeof(ShadowCaster2D).GetField("m_ShapePath", BindingFlags.NonPublic | BindingFlags.Instance);

        public Vector3 TargetPoint
        {
            get
            {
                switch (DisableShadowOver)
                {
                    case DisableShadowOver.CLOSEST_POINT:
                        return getClosestPoint();
                    case DisableShadowOver.FURTHEST_POINT:
                        return getFurthestPoint();
                    case DisableShadowOver.AABB_MIN:
                        return shadow_caster_bounds.min;
                    case DisableShadowOver.AABB_MAX:
                        return shadow_caster_bounds.max;
                    case DisableShadowOver.AABB_CENTER:
                        return shadow_caster_bounds.center;
                    default: break;
                }

                // Any DisableShadowOver value not listed above yields the origin.
                return Vector3.zero;
            }
        }

        public Vector3 CenterPoint
        { 
            get
            {
                return shadow_caster_bounds.center;
            }
        }

        // Start is called before the first frame update
        private void Start()
        {
            shadow_caster = GetComponent<ShadowCaster2D>();
            Vector3[] shapePath = s_shape_path_field.GetValue(shadow_caster) as Vector3[];
            // The shape points are in the caster's local space, so they are taken to world space,
            // where the player is. Bounds are computed once, so moving the object or changing the
            // shape later does not update them.
            shadow_caster_bounds = GeometryUtility.CalculateBounds(shapePath, transform.localToWorldMatrix);
        }
        private void OnDrawGizmos()
        {
            if (!ShowBounds)
                return;

            var shadow = GetComponent<ShadowCaster2D>();
            var shapePath = s_shape_path_field.GetValue(shadow) as Vector3[];
            // The bounds are recomputed on every draw instead of using the cache, so the box also
            // shows in edit mode, where Start has not run.
            var bounds = GeometryUtility.CalculateBounds(shapePath, transform.localToWorldMatrix);

            var c = Gizmos.color;
            Gizmos.color = Color.red;
            Gizmos.DrawWireCube(bounds.center, bounds.size);
            Gizmos.color = c;
        }

        private Vector3 getClosestPoint()
        {
            if (Target == null)
                return Vector3.zero;

            // Only the two opposite corners are candidates. Example: min (0,0,0), max (4,2,0),
            // Target (5,3,0): the distances are about 5.83 and 1.41, so max is returned.
            var targets = new[] { shadow_caster_bounds.min, shadow_caster_bounds.max };
            Vector3 result = Vector3.zero;
            float distance = float.MaxValue;
            foreach (var t in targets)
            {
                float tdist = Vector3.Distance(t, Target.position);
                // The strict comparison keeps min when both corners are equally far.
                if (tdist < distance)
                {
                    distance = tdist;
                    result = t;
                }
            }

            return result;
        }

        private Vector3 getFurthestPoint()
        {
            if (Target == null)
                return Vector3.zero;

            var targets = new[] { shadow_caster_bounds.min, shadow_caster_bounds.max };
            Vector3 result = Vector3.zero;
            // Starting from float.MinValue makes the first corner always win, since distances are
            // never negative; on a tie min is kept, as in getClosestPoint.
            float distance = float.MinValue;
            foreach (var t in targets)
            {
                float tdist = Vector3.Distance(t, Target.position);
                if (tdist > distance)
                {
                    distance = tdist;
                    result = t;
                }
            }

            return result;
        }
    }
}
