/*
 * Shows a tooltip of type T after the pointer rests over this UI element and hides it when the
 * pointer leaves. Entering schedules a delayed call whose completion runs fadeStart, which fetches
 * the T item from the viewport's ToolTipHUD, lets the subclass fill it through setup, activates
 * and shows it via the ToolTipController singleton, then tweens its alpha to 1. Exiting cancels
 * both tweens and hides. Until Start has found the viewport, entering does nothing.
 */
using framework.components;
using framework.gameframework;
using framework.ui.hud;
using framework.ui.huditems;
using framework.utilities.patterns;
using UnityEngine;
using UnityEngine.EventSystems;

namespace framework.ui
{

    public abstract class AbstractToolTipTrigger<T> : BaseMonoBehaviour, IPointerEnterHandler, IPointerExitHandler where T :class, IToolTip, IHUDItem
    {   
        [SerializeField]
        private float VisibilityDelay = 0.5f;
        [SerializeField]
        private float AlphaDelay = 0.25f;

        private Viewport viewport;

        private LTDescr delay_visibility;
        private LTDescr delay_alpha;
        protected virtual void Start()
        {
            var mode = GamePlayStatics.get<GameModeBase>();
            viewport = mode.Viewport;
        }

        protected abstract void setup(T toolTip);


        public void OnPointerEnter(PointerEventData eventData)
        {
            if (viewport == null) return;
            // With the defaults the tooltip starts showing 0.5 seconds after entry and reaches
            // full alpha 0.25 seconds later.
            delay_visibility = LeanTween.delayedCall(VisibilityDelay, () => { })
                .setOnComplete(fadeStart);
        }


        public void OnPointerExit(PointerEventData eventData)
        {
            // Cancelling keeps fadeStart from firing after the pointer has already left.
            if (delay_visibility != null)
                LeanTween.cancel(delay_visibility.uniqueId);

            if (delay_alpha != null)
                LeanTween.cancel(delay_alpha.uniqueId);

            Singleton<ToolTipController>.Instance.Hide();
        }


        private void fadeStart()
        {
            var toolTipHud = viewport.getHUD<ToolTipHUD>();
            var hudItem = toolTipHud.getHUDItem<T>();

            setup(hudItem);

            Singleton<ToolTipController>.Instance.SetActive(hudItem);
            Singleton<ToolTipController>.Instance.Show();

            delay_alpha = LeanTween
                .alphaCanvas(hudItem.CanvasGroup, 1, AlphaDelay)
                .setEase(LeanTweenType.easeInExpo);
        }
    }
}
