using UnityEngine;

namespace cynoro
{
    /// <summary>
    /// Marks a place in the level, such as a spawn location or a target to move to.
    /// </summary>
    public class PointOfInterest : MonoBehaviour
    {
        public Vector3 position => transform.position;
        public Quaternion rotation => transform.rotation;
    }
}
