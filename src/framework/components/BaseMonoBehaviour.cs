using UnityEngine;

namespace framework.components
{
    /// <summary>
    /// Base of the framework's MonoBehaviours. It declares no Unity messages of its own, so each
    /// subclass declares its own Awake, Start, Update and so on.
    /// </summary>
    public abstract class BaseMonoBehaviour : MonoBehaviour {
        /// <summary>
        /// Returns the T on this GameObject, adding one first when it is missing.
        /// </summary>
        protected T getRequiredComponent<T>() where T : Component {
            T component = GetComponent<T>();
            if (component == null) {
                component = gameObject.AddComponent<T>();
            }

            return component;
        }
    }
}
