/*
 * An Image that owns a set of tabs, built in Awake from its serialized TabData, one per entry,
 * through the subclass's createTab. The template overload is used when TabTemplate is set. Tabs
 * are kept by instance ID, and a GraphicRaycaster is added to this object while any tab is
 * hoverable or clickable and removed once none is.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace framework.ui.huditems 
{
    public abstract class AbstractTabControl<TTabType, TTabDataType>
        : Image, IHUDItem
        where TTabType : AbstractTab
        where TTabDataType : TabData
    {
        [SerializeField] GameObject TabTemplate;
        [SerializeField] TTabDataType[] TabData;

        HUDItemController hud_item_controller;
        public HUDItemController Control
        {
            get {
                if (this.hud_item_controller == null) {
                    this.hud_item_controller = new HUDItemController(transform);
                }
                return this.hud_item_controller;
            }
        }

        /// <summary>
        /// Created only in play-mode Awake; addTab and removeTab need that to have run.
        /// </summary>
        Dictionary<int, TTabType> internal_tabs;
        protected abstract TTabType createTab(Transform transform, TTabDataType data);
        protected abstract TTabType createTab(Transform transform, GameObject templateTab, TTabDataType data);

        protected override void Awake() 
        {
            base.Awake();
            if (!Application.isPlaying) return;

            this.internal_tabs = new Dictionary<int, TTabType>();

            if (this.TabData != null) {
                if (this.TabTemplate == null) {
                    for (int i = 0; i < this.TabData.Length; ++i) {
                        this.addTab(this.createTab(this.transform, this.TabData[i]));
                    }
                } else {
                    for (int i = 0; i < this.TabData.Length; ++i) {
                        this.addTab(this.createTab(this.transform, this.TabTemplate, this.TabData[i]));
                    }
                }
            }

            // The control itself takes no raycasts and is not masked, leaving pointer events to
            // its tabs.
            this.raycastTarget = false;
            this.maskable = false;
            this.checkForGraphicsRaycaster();
        }

        public TTabType addTab(TTabType tab)
        {
            // Adding the same tab again changes nothing and returns it.
            if (this.internal_tabs.ContainsKey(tab.GetInstanceID())) return tab;
            // Adding can only add the raycaster; removal is what re-checks whether it is still
            // needed.
            if (tab.Hoverable || tab.Clickable) this.createRaycasterIfNotPresent();
            this.internal_tabs.Add(tab.GetInstanceID(), tab);
            return tab;
        }

        public bool removeTab(TTabType tab)
        {
            if (!this.internal_tabs.ContainsKey(tab.GetInstanceID())) return false;
            if (this.internal_tabs.Remove(tab.GetInstanceID()))  {
                // If the remaining tabs are all passive, this removes the raycaster.
                this.checkForGraphicsRaycaster();
                return true;
            }
            return false;
        }

        public bool removeTab(int instanceID)
        {
            if (!this.internal_tabs.ContainsKey(instanceID)) return false;
            if (this.internal_tabs.Remove(instanceID))  {
                this.checkForGraphicsRaycaster();
                return true;
            }
            return false;
        }

        void checkForGraphicsRaycaster() 
        {
            // One interactive tab is enough to keep the raycaster; an empty set removes it.
            foreach (var tab in this.internal_tabs.Values) {
                if (tab.Hoverable || tab.Clickable) {
                    this.createRaycasterIfNotPresent();
                    return;
                }
            }

            this.removeRaycasterIfPresent();
        }

        void createRaycasterIfNotPresent()
        {
            if (this.gameObject.GetComponent<GraphicRaycaster>() == null) {
                Debug.LogWarning(string.Format("No {0} found on object {1}, adding default.",
                                               typeof(GraphicRaycaster).Name, this.gameObject.name),
                                               this.gameObject);
                this.gameObject.AddComponent<GraphicRaycaster>();
            }
        }

        void removeRaycasterIfPresent()
        {
            var raycaster = this.gameObject.GetComponent<GraphicRaycaster>();
            // Unity delays Destroy until the end of the frame, so the component can still be found
            // this frame.
            if (raycaster != null) Destroy(raycaster);
        }
    }
}
