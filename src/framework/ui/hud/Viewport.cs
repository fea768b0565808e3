/*
 * Acts as the top-level HUD that owns the other HUDs beneath it. On Start it collects its items
 * like any HUD, adds an EventLayerRegister and creates the ToolTipController singleton. It then
 * subscribes to the onHUDEvent of each child HUD and relays those events through its own
 * onHUDEvent. Other HUDs are shown or hidden through their controllers after being matched by
 * instance id against the collected list. Static helpers raycast screen positions against a HUD's
 * UI and walk item parents up to the nearest HUD.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

using framework.events;
using framework.ui.huditems;
using framework.utilities.patterns;
using framework.events.layers;
using System;
using System.Linq;

namespace framework.ui.hud {
    /// <summary>
    /// Responsible for managing the HUD state and content
    /// </summary>
    public class Viewport : HUD {
        /// <summary>
        /// The current HUD being viewed
        /// </summary>
        public HUD ActiveHUD {
            // Nested HUDs count too, since the list holds every HUD at any depth. The first one
            // active in the hierarchy, in collection order, is returned, or null if none is.
            get {
                foreach (var item in this.Items) {
                    HUD casted = item as HUD;
                    bool dont_include_self = (this == casted);
                    bool null_hud = (casted == null);
                    if (dont_include_self || null_hud) {
                        continue;
                    }

                    if (casted.gameObject.activeInHierarchy) {
                        return casted;
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// Sets up this HUD as viewport components
        /// </summary>
        protected override void Start() {
            // Must run first: getHUDItems returns null until the base Start has filled the item
            // list, and the loop below would then fail.
            base.Start();

            gameObject.AddComponent<EventLayerRegister>();
            Singleton<ToolTipController>.createInstance();

            var hudItems = this.getHUDItems<HUD>();
            foreach (HUD item in hudItems) {
                // Subscribing the viewport to its own event would make handleHUDEvent call itself
                // without end.
                if (item == this)
                    continue;

                item.onHUDEvent += this.handleHUDEvent;
            }
        }

        /// <summary>
        /// Gets a child HUD
        /// </summary>
        /// <typeparam name="T"></typeparam>
        public T getHUD<T>() where T : HUD {
            return getHUDItem<T>();
        }

        /// <summary>
        /// Sets the provided HUD as active
        /// </summary>
        /// <param name="hud"></param>
        public void enableHUD(HUD hud) {
            if (hud == null)
                return;

            HUD[] hudItems = this.getHUDItems<HUD>();
            if (hudItems == null)
                return;

            // Matching by instance id limits this to HUDs collected under this viewport. Any other
            // HUD only logs a warning.
            HUD matchingHUD = Array.Find(hudItems, h => h.GetInstanceID() == hud.GetInstanceID());
            if (matchingHUD == null) {
                Debug.LogWarning(string.Format("No HUD with id: {0} was found", hud.GetInstanceID()));
                return;
            }

            matchingHUD.Control.show();
        }

        public void disableHUD(HUD hud) {
            if (hud == null)
                return;

            HUD[] hudItems = this.getHUDItems<HUD>();
            if (hudItems == null)
                return;

            HUD matchingHUD = Array.Find(hudItems, h => h.GetInstanceID() == hud.GetInstanceID());
            if (matchingHUD == null) {
                Debug.LogWarning(string.Format("No HUD with id: {0} was found", hud.GetInstanceID()));
                return;
            }

            matchingHUD.Control.hide();
        }

        /// <summary>
        /// Enables all HUDs
        /// </summary>
        public void enableAll() {
            var hudItems = this.getHUDItems<HUD>();
            if (hudItems == null)
                return;

            // Covers every collected HUD, nested ones included.
            foreach (HUD item in hudItems)
                item.Control.show();
        }

        /// <summary>
        /// Disables all HUDs
        /// </summary>
        public void disableAll() {
            var hudItems = this.getHUDItems<HUD>();
            if (hudItems == null)
                return;

            foreach (HUD item in hudItems)
                item.Control.hide();
        }

        /// <summary>
        /// Asks the event layer to attach an event to be sent
        /// </summary>
        private void handleHUDEvent(IEvent evt) {
            // Relays the child's event unchanged to whoever subscribed to the viewport.
            this.onHUDEvent.Invoke(evt);
        }


        #region UTILITIES
        /// <summary>
        /// Checks if the provided HUD Item is an empty HUD item
        /// </summary>
        public static bool isEmpty(IHUDItem item) {
            // True for the placeholder items that HUD.Start adds to transforms that had no item of
            // their own.
            return item as EmptyHUDItem != null;
        }
        
        /// <summary>
        /// Checks if the mouse is over the provided item
        /// </summary>
        public static bool isItemUnderPointer(HUD hud, float x, float y) {
            GameObject item = Viewport.itemUnderPointer(hud, x, y);
            return item != null;
        }

        /// <summary>
        /// Gets the HUD that this hud items lives underneath
        /// </summary>
        public static HUD getHUDFor(IHUDItem item) {
            // The viewport is the root, so it has no enclosing HUD.
            if (item is Viewport)
                return null;

            if (item.Control.Parent == null) {
                Debug.LogWarning(string.Format("Item not attached to a HUD: {0}", item.GetType().Name));
                return null;
            }

            HUD hud = item.Control.Parent as HUD;
            if (hud != null)
                return hud;

            // The parent is not a HUD, so the search repeats from the parent. For example, an item
            // under a panel under a HUD returns that HUD after two steps.
            return getHUDFor(item.Control.Parent);
        }

        public static GameObject itemUnderPointer(HUD hud, float x, float y) {
            if (hud == null)
                return null;

            GraphicRaycaster raycaster = hud.GetComponent<GraphicRaycaster>();
            // x and y are screen coordinates in pixels, as PointerEventData.position expects.
            PointerEventData pointerEventData = new PointerEventData(EventSystem.current);
            pointerEventData.position = new Vector2(x, y);
            List<RaycastResult> results = new List<RaycastResult>();
            raycaster.Raycast(pointerEventData, results);
            if (results.Count == 0)
                return null;

            // Only the first hit the raycaster reports is returned; any other hits are ignored.
            return results.First().gameObject;
        }

        #endregion
    }
}
