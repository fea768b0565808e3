/*
 * A UI Image tab that reacts to pointer hover and click, forwarding each event to an overridable
 * hook only when that interaction is enabled. Its raycastTarget is kept equal to "clickable or
 * hoverable", so the Image only receives pointer events when one of them is on. The static create
 * methods build a tab from TabData, either on a new GameObject or on a copy of a template, and
 * give it the data's icon as a sprite or a random color. The HUDItemController behind Control is
 * made on first access.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using framework.utilities.extensions;

using Object = System.Object;

namespace framework.ui.huditems
{
    public abstract class AbstractTab : Image, IPointerEnterHandler, IPointerClickHandler, IPointerExitHandler, IHUDItem
    {
        [SerializeField] bool IsHoverEnabled;
        [SerializeField] bool IsClickEnabled;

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

        public string Tooltip { get; private set; }
        /// <summary>
        /// Set only by create, in the branch where the data has no icon.
        /// </summary>
        Color initial_color, hover_color;

        /// <summary>
        /// Both setters recompute raycastTarget from the two flags.
        /// </summary>
        public bool Hoverable { get { return this.IsHoverEnabled; } set { this.IsHoverEnabled = value; this.raycastTarget = IsClickEnabled || IsHoverEnabled; } }
        public bool Clickable { get { return this.IsClickEnabled; } set { this.IsClickEnabled = value; this.raycastTarget = IsClickEnabled || IsHoverEnabled; } }
        
        protected override void Awake()
        {
            base.Awake();
            // Outside play mode the serialized raycastTarget is left as it is.
            if (!Application.isPlaying) return;

            this.raycastTarget = IsClickEnabled || IsHoverEnabled;
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            if (!this.IsClickEnabled) return;
            this.OnClick(eventData);
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            if (!this.IsHoverEnabled) return;
            // The hover color swap applies only to sprite-less tabs, the ones create gave a random
            // color.
            if (this.sprite == null) this.color = this.hover_color;
            this.OnEnter(eventData);
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            if (!this.IsHoverEnabled) return;
            if (this.sprite == null) this.color = this.initial_color;
            this.OnExit(eventData);
        }

        protected virtual void OnClick(PointerEventData eventData) {}
        protected virtual void OnEnter(PointerEventData eventData) {}
        protected virtual void OnExit(PointerEventData eventData) {}
        
        public static TTabType create<TTabType, TTabDataType>(Transform parent, TTabDataType data)
            where TTabType : AbstractTab
            where TTabDataType : TabData
        {
            // The new object gets TTabType as a component; SetParent with false keeps local rather
            // than world placement under the parent.
            var go = new GameObject(data.Name, typeof(TTabType));
            go.transform.SetParent(parent, false);
            go.layer = parent.gameObject.layer;
            var tab = go.GetComponent<TTabType>();
            tab.Tooltip = data.ToolTip;

            if (data.Icon != null) {
                // The sprite covers the whole texture, pivots at its center and uses 100 pixels
                // per unit.
                tab.sprite = Sprite.Create(data.Icon, 
                    new Rect(0.0f, 0.0f, data.Icon.width, data.Icon.height), 
                    new Vector2(0.5f, 0.5f), 100.0f);
            } else {
                // Without an icon the tab gets a random color, and a lighter version of it for
                // hover.
                tab.color = Random.ColorHSV();
                tab.initial_color = tab.color;
                tab.hover_color = tab.color.lighter();
            }

            return tab;
        }

        public static TTabType create<TTabType, TTabDataType>(Transform parent, GameObject template, TTabDataType data)
            where TTabType : AbstractTab
            where TTabDataType : TabData
        {
            // The template must carry a TTabType component, or GetComponent returns null and
            // setting Tooltip throws.
            var go = GameObject.Instantiate(template, parent);
            go.name = data.Name;
            go.layer = parent.gameObject.layer;
            var tab = go.GetComponent<TTabType>();
            tab.Tooltip = data.ToolTip;
            
            if (data.Icon != null) {
                tab.sprite = Sprite.Create(data.Icon, 
                    new Rect(0.0f, 0.0f, data.Icon.width, data.Icon.height), 
                    new Vector2(0.5f, 0.5f), 100.0f);
            } else {
                tab.color = Random.ColorHSV();
                tab.initial_color = tab.color;
                tab.hover_color = tab.color.lighter();
            }

            return tab;
        }
    }
}
