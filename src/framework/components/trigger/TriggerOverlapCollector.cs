/*
 * Feeds a TriggerOverlapCollection from 2D trigger callbacks, passing each entering or leaving
 * GameObject through every registered Filter first. A GameObject is added on enter or removed on
 * exit only when all filters return true; with no filters, every object passes. Awake must run
 * before any filter is added, because Awake creates the filter list. Disabling the component
 * removes every collected object.
 */
using framework.utilities;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace framework.components.trigger
{
    /// <summary>
    /// Wraps a GameObject predicate so a collector can hold several of them; filter returns
    /// whatever the predicate returns.
    /// </summary>
    public class Filter {
        Func<GameObject, bool> filter_func;
        public Filter(Func<GameObject, bool> filter) {
            filter_func = filter;
        }

        public bool filter(GameObject obj) {
            return filter_func(obj);
        }
    }
    /// <summary>
    /// RequireComponent makes Unity add a BoxCollider2D, which Awake then turns into a trigger.
    /// </summary>
    [RequireComponent(typeof(BoxCollider2D))]
    public class TriggerOverlapCollector : BaseMonoBehaviour
    {
        List<Filter> filters;

        TriggerOverlapCollection collection;

        /// <summary>
        /// Creates the collection on first read, so reading it before Awake yields the same
        /// instance that Awake then keeps.
        /// </summary>
        public TriggerOverlapCollection Collection { 
            get {
                if (collection == null) {
                    collection = new TriggerOverlapCollection();
                }

                return collection;
            } 
        }

        public BoxCollider2D Collider { get; private set; }

        void Awake() {
            if (collection == null) {
                collection = new TriggerOverlapCollection();
            }

            // Setting isTrigger makes Unity send OnTriggerEnter2D and OnTriggerExit2D instead of
            // physical collision contacts.
            Collider = this.getRequiredComponent<BoxCollider2D>();
            Collider.isTrigger = true;

            filters = new List<Filter>();
        }

        public void addFilter(Filter filter) {
            filters.Add(filter);
        }

        void OnEnable()
        {
        }

        void OnDisable()
        {
            //We dont know the reason: How dare you, just collider got disabled?
            //Did we walk out of range?, unregister!
            foreach (GameObject o in collection) {
                // The collection enumerates a copy of its contents, so removing objects inside
                // this loop does not disturb the iteration.
                collection.remove(o);
            }
        }

        /// <summary>
        /// Collects overlapping GameObjects which collide with the TriggerOverlapCollector
        /// </summary>
        /// <param name="collision"></param>
        void OnTriggerEnter2D(Collider2D collision) {

            // Every filter is called because &= does not short-circuit; for example, filters
            // returning true, false, true give false after three calls.
            bool retVal = true;
            foreach (Filter f in filters) {
                retVal &= f.filter(collision.gameObject);
            }

            if (retVal) {
                collection.add(collision.gameObject);
            }
        }

        /// <summary>
        /// Removes GameObject from overlapping collection
        /// </summary>
        /// <param name="collision"></param>
        void OnTriggerExit2D(Collider2D collision)
        {
            // Exit applies the same filters as enter, and only an object that passes them at this
            // moment is removed.
            bool retVal = true;
            foreach (Filter f in filters) {
                retVal &= f.filter(collision.gameObject);
            }

            if (retVal) {
                collection.remove(collision.gameObject);
            }
        }
    }
}
