/*
 * A base tooltip component that starts invisible, follows the mouse every frame and hands showing
 * and hiding to a HUDItemController bound to its own transform. Awake adds a transparent
 * CanvasGroup that takes no input, and Start hides the item. show does not raise the alpha, so the
 * caller fades the CanvasGroup in, as AbstractToolTipTrigger does.
 */
using framework.components;
using framework.ui.huditems;
using UnityEngine;
using UnityEngine.InputSystem;

namespace framework.ui
{
    public abstract class AbstractToolTip : BaseMonoBehaviour, IToolTip, IHUDItem
    {
        private HUDItemController hud_item_controller;
        private RectTransform rect_transform;
        private CanvasGroup canvas_group;

        /// <summary>
        /// Created on first access rather than in Awake, so show or hide work whichever runs first.
        /// </summary>
        public HUDItemController Control { 
            get {
                if (hud_item_controller == null)
                {
                    hud_item_controller = new HUDItemController(transform);
                }
                return hud_item_controller;
            }
        }

        public CanvasGroup CanvasGroup
        {
            get => canvas_group;
        }

        protected virtual void Awake()
        {
            rect_transform = GetComponent<RectTransform>();

            canvas_group = gameObject.AddComponent<CanvasGroup>();
            canvas_group.interactable = false;
            // With raycasts off, the tooltip under the cursor cannot take pointer events from the
            // element that triggered it.
            canvas_group.blocksRaycasts = false;
            canvas_group.alpha = 0.0f;
        }

        protected virtual void Start()
        {
            hide();
        }

        protected virtual void Update()
        {
            float pos_x = Mouse.current.position.x.ReadValue();
            float pos_y = Mouse.current.position.y.ReadValue();


            // Pivot is the cursor's screen fraction, so at x 1800 of 1920 the pivot is 0.9375 and
            // the box sits mostly left of the cursor, toward the screen's interior.
            float pivot_x = pos_x / Screen.width;
            float pivot_y = pos_y / Screen.height;

            rect_transform.pivot = new Vector2(pivot_x, pivot_y);
            transform.position = new Vector2(pos_x, pos_y);
        }


        public virtual void show()
        {
            Control.show();
        }

        public virtual void hide() {
            // Resetting alpha makes the next show start transparent so it can fade in again.
            canvas_group.alpha = 0.0f;
            Control.hide();
        }

    }
}
