using UnityEngine;

namespace framework.components
{
    /// <summary>
    /// A designated <c>SingletonMonoBehaviour</c> class for the framework part of this unity project.
    /// This <c>SingletonMonoBehaviour</c> provides basic singleton functionality together with the normal unity functions Awake, Start and Update because it is of type <c>MonoBehaviour</c>
    /// Inherit from this class to define your own <c>SingletonMonoBehaviour</c>.
    /// </summary>
    /// <typeparam name="T">
    /// The type of the class that inherits this base class.
    /// </typeparam>
    public abstract class SingletonMonoBehaviour<T> : BaseMonoBehaviour where T : BaseMonoBehaviour {
        /// <summary>
        /// Set once the application quits or the singleton is destroyed; afterwards no instance is handed out.
        /// </summary>
        private static bool shutting_down = false;

        /// <summary>
        /// A mutex object to allow thread safety in a multi-threaded environment
        /// </summary>
        private static object mutex = new object();

        /// <summary>
        /// The singleton instance of this singleton monobehaviour class.
        /// </summary>
        private static T instance = null;

        /// <summary>
        /// A property to get the static singleton instance without exposing its internals.
        /// </summary>
        public static T Instance {
            get {
                // Once the flag is set, callers get null instead of a new object that would
                // outlive teardown.
                if (shutting_down) {
                    Debug.LogWarning("[Singleton] Instance '" + typeof(T) +
                        "' already destroyed. Returning null.");

                    return null;
                }

                lock (mutex) {
                    if (instance == null) {
                        // An instance already present in the scene is reused before a new one is
                        // created.
                        instance = (T)FindObjectOfType(typeof(T));

                        if (instance == null) {
                            GameObject singleton = new GameObject();
                            instance = singleton.AddComponent<T>();
                            singleton.name = typeof(T).ToString() + " (Singleton)";

                            // Only created instances survive scene loads. Found instances are not
                            // marked.
                            DontDestroyOnLoad(singleton);
                        }
                    }

                    return instance;
                }
            }
        }

        /// <summary>
        /// Reads the field only, so it never finds or creates an instance.
        /// </summary>
        public bool HasInstance => instance != null;

        protected virtual void Awake() { }
        protected virtual void Start() { }
        protected virtual void OnEnable() { }
        protected virtual void OnDisable() { }
        protected virtual void Update() { }

        private void OnApplicationQuit() {
            shutting_down = true;
        }

        /// <summary>
        /// Any OnDestroy of this type sets the flag, and nothing clears it, so Instance returns
        /// null from then on. Overrides should call base.
        /// </summary>
        protected virtual void OnDestroy() {
            shutting_down = true;
        }
    }
}
