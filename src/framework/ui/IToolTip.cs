/*
 * Contract for a tooltip that exposes a Unity CanvasGroup plus show and hide calls.
 */
namespace framework.ui {
    using UnityEngine;

    public interface IToolTip {
        CanvasGroup CanvasGroup { get; }
        void show();
        void hide();
    }
}
