/*
 * Looks up a value through getHandle and keeps it in a static field shared by every handle
 * component with the same T.
 */
using System.Collections;
using UnityEngine;

namespace framework.utilities {
    public abstract class InstanceHandle<T> : MonoBehaviour, IHandle where T : class {
        private static T instance_handle;

        protected abstract T getHandle();

        public bool HasValue { get { return instance_handle != null; } }
        public System.Type ValueType { get { return typeof(T); } }
        public object Value {
            get {
                return instance_handle;
            }
        }

        
        private void Awake() {
            StartCoroutine(initHandle());
        }

        /// <summary>
        /// Retries once per frame with no limit: when getHandle returns null, it waits for the end
        /// of the frame and starts a fresh attempt. Once a value is stored, later handles reuse it
        /// without calling getHandle.
        /// </summary>
        private IEnumerator initHandle() {
            if(instance_handle == null) {
                instance_handle = getHandle();

                if(instance_handle == null) {
                    // Wait for end of frame to see if the handle will get inited
                    yield return new WaitForEndOfFrame();
                    StartCoroutine(initHandle());
                }
            }
        }
    }
}
