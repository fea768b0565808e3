using framework.utilities;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using framework.utilities.dispatchers;

namespace framework.components.trigger
{
    /// <summary>
    /// Collection of overlapping GameObjects, which collide with a specific TriggerArea
    /// </summary>
    public class TriggerOverlapCollection : IEnumerable {
        /// <summary>
        /// Raised with the collection and the object, after the list has changed.
        /// </summary>
        public delegate void OverlapEvent(TriggerOverlapCollection collection, GameObject obj);

        public OverlapEvent onGameObjectAdded;
        public OverlapEvent onGameObjectRemoved;

        /// <summary>
        /// Holds each object at most once, keyed by instance ID, in insertion order.
        /// </summary>
        private List<GameObject> overlapping_gameobjects;

        /// <summary>
        /// A count of overlapping GameObjects
        /// </summary>
        public int Count => overlapping_gameobjects.Count;

        /// <summary>
        /// A copy of an overlapping GameObjects array
        /// </summary>
        public GameObject[] OverlappingObjects => overlapping_gameobjects.ToArray();

        public TriggerOverlapCollection() {
            overlapping_gameobjects = new List<GameObject>();
        }

        /// <summary>
        /// Gets first found overlapping GameObject which contains the passed by generic T Component
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public GameObject getGameObjectWithComponentOfType<T> () where T: Component {
            // Returns the first match in insertion order, or null if none has a T.
            GameObject tmp = overlapping_gameobjects.Find (go => go.GetComponent<T> () != null);

            if (tmp != null) {
                return tmp;
            }

            return null;

        }

        /// <summary>
        /// Gets all overlapping GameObject which contain the generic component type
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public List<GameObject> getGameObjectsWithComponentOfType<T> () where T: Component {
            List<GameObject> foundObjects = new List<GameObject>();
            foreach (GameObject o in overlapping_gameobjects) {
                if (o.GetComponent<T>() != null) {
                    foundObjects.Add(o);
                }
            }

            return foundObjects;
        }

        public void add(GameObject obj) {

            // A repeated add is ignored silently: no second subscription and no event.
            if (overlapping_gameobjects.Find((GameObject go) => { return go.GetInstanceID() == obj.GetInstanceID(); })  != null) {
                return;
            }

            // A destroyed object leaves the collection on its own through remove.
            DestroyDispatcherHelper.subscribeToDestroyDispatcher(obj, this.remove);

            overlapping_gameobjects.Add(obj);

            if (onGameObjectAdded != null) {
                onGameObjectAdded.Invoke(this, obj);
            }
        }

        /// <summary>
        /// Idempotent. It is also the destroy callback, so it must tolerate objects already gone
        /// from the list.
        /// </summary>
        public void remove(GameObject obj) {

            //Already removed
            if (overlapping_gameobjects.Find((GameObject go) => { return go.GetInstanceID() == obj.GetInstanceID(); }) == null) {
                return;
            }

            // Unsubscribes before removing, so the destroy callback cannot fire for an object no
            // longer tracked.
            DestroyDispatcherHelper.unsubscribeFromDestroyDispatcher(obj, this.remove);

            overlapping_gameobjects.Remove(obj);

            if (onGameObjectRemoved != null) {
                onGameObjectRemoved.Invoke(this, obj);
            }
        }

        public IEnumerator GetEnumerator() {
            // Enumerates a copy, so calling remove inside a foreach over the collection is
            // allowed.
            return new Enumerator<GameObject>(overlapping_gameobjects.ToArray());
        }
    }
}
