using UnityEngine;
using framework.ui.hud;

namespace framework.ui.huditems 
{
    /// <summary>
    /// Shows or hides a HUD item by toggling its GameObject's active state.
    /// </summary>
    public class HUDItemController
    {
        Transform transform;
        public virtual HUD ParentHUD => Viewport.getHUDFor(this.transform.GetComponent<IHUDItem>());
        /// <summary>
        /// Looks only at the direct parent, which may have no IHUDItem; a root object has none.
        /// </summary>
        public virtual IHUDItem Parent => this.transform.parent?.GetComponent<IHUDItem>();
        /// <summary>
        /// Uses activeInHierarchy, so an inactive ancestor also counts as hidden.
        /// </summary>
        public virtual bool IsVisible => this.transform.gameObject.activeInHierarchy;
        public Transform Owner => this.transform;

        public HUDItemController(Transform inTransform)
        {
            this.transform = inTransform;
        }

        public virtual void show()
        {
            this.transform.gameObject.SetActive(true);
        }

        public virtual void hide()
        {
            this.transform.gameObject.SetActive(false);
        }
    }
}
