/*
 * An empty MonoBehaviour that adds no members of its own.
 */
using UnityEngine;

namespace framework.utilities {
    public class CoroutineController : MonoBehaviour {
    }
}
