/*
 * A component that stores an integer ID on a GameObject; applyOn adds a fresh RegisterID on each
 * call, sets its ID and returns whether the component exists.
 */
using framework.utilities.attributes;
using UnityEngine;

namespace framework.core.layers.helpers
{
    public class RegisterID : MonoBehaviour
    {
        [SerializeField] [ReadOnly] private int ID;

        public static bool applyOn(GameObject obj, int registerID) {
            RegisterID rid = obj.AddComponent<RegisterID>();
            rid.ID = registerID;
            return rid != null;
        }
    }
}
