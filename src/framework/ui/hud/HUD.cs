/*
 * Builds a HUD from its transform hierarchy. On Start, every transform without an IHUDItem first
 * gets an EmptyHUDItem, then every IHUDItem below the HUD, inactive ones included, is gathered
 * into one list. The typed lookups and the add/remove helpers all share that list. The lookups
 * return null until Start has run. The Control property builds its HUDItemController lazily, on
 * first access, from the CanBeHidden setting and this transform. EmptyHUD is a concrete HUD with
 * no added behaviour.
 */
using framework.components;
using framework.events;
using framework.ui.huditems;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace framework.ui.hud {
    /// <summary>
    /// A HUD without any additional behaviour
    /// </summary>
    public class EmptyHUD : HUD { }

    /// <summary>
    /// Provides an API to support the creation of HUDs
    /// </summary>
    /// <remarks>
    /// This class is responsible for collecting events from its child HUD Items and propogating
    /// them through the HUD List.
    /// </remarks>
    public abstract class HUD : BaseMonoBehaviour, IHUDItem, IEventSender {
        public delegate void HUDEvent(IEvent evt);

        public HUDEvent onHUDEvent;

        [SerializeField]
        private bool CanBeHidden = true;
        public HUDItemController Control {
            get {
                if (this.hud_item_controller == null) {
                    // Created once on first read and then reused. CanBeHidden is read at that
                    // moment, so later changes to the field do not reach the controller.
                    this.hud_item_controller = new HUDController(CanBeHidden, transform);
                }
                return this.hud_item_controller;
            }
        }

        public IHUDItem[] Items {
            // Returns a fresh array, so callers cannot change the shared list through it.
            get { return this.hud_items.ToArray(); }
        }

        private HUDItemController hud_item_controller;

        /// <summary>
        /// All items on the HUD
        /// </summary>
        private List<IHUDItem> hud_items;

        protected virtual void Start() {
            // Placeholders must be added before collecting, or the collection would miss the
            // transforms that had no item of their own.
            this.populateHUD(this.transform);

            this.hud_items = new List<IHUDItem>(base.GetComponentsInChildren<IHUDItem>(true));
            // GetComponentsInChildren also returns components on this object itself, so the HUD is
            // removed from its own item list.
            this.hud_items.Remove(this);

            Debug.Log(string.Format("Assembled {0} HUD items for {1}", this.hud_items != null ? this.hud_items.Count : 0, this.GetType().Name));
        }

        protected virtual void OnDestroy() {
        }

        /// <summary>
        /// Gets the first HUD Item on this HUD of the provided type.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public T getHUDItem<T>() where T : class, IHUDItem {
            if (this.hud_items == null)
                return default(T);

            // Matches by cast, so a subclass of T also counts, and the first match in collection
            // order wins.
            IHUDItem hudItem = Array.Find(this.hud_items.ToArray(), i => i as T != null);
            if (hudItem == null)
                return default(T);

            return hudItem as T;
        }
        
        public T[] getHUDItems<T>() where T : class, IHUDItem {
            if (this.hud_items == null)
                return null;

            IHUDItem[] hudItems = Array.FindAll(this.hud_items.ToArray(), item => item as T != null);
            if (hudItems != null) {
                T[] derivedTypes = new T[hudItems.Length];
                for (int i = 0; i < hudItems.Length; i++) {
                    derivedTypes[i] = hudItems[i] as T;
                }
                return derivedTypes;
            }

            return null;
        }

        protected bool addHUDItem(IHUDItem item) {
            if (this.hud_items.Contains(item))
                return false;

            this.hud_items.Add(item);
            return true;
        }

        protected bool removeHUDItem(IHUDItem item) {
            if (!this.hud_items.Contains(item))
                return false;
            return this.hud_items.Remove(item);
        }

        /// <summary>
        /// Recurses depth first through every descendant. This HUD is itself an IHUDItem, so the
        /// root never gets a placeholder.
        /// </summary>
        private void populateHUD(Transform transform) {
            if (transform.GetComponent<IHUDItem>() == null)
                transform.gameObject.AddComponent<EmptyHUDItem>();

            foreach (Transform child in transform) {
                this.populateHUD(child);
            }
        }
    }
}
