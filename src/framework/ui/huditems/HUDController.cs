/*
 * A HUD item controller whose show and hide toggle the owner's active state only when CanHide is
 * true; otherwise both calls do nothing.
 */
using UnityEngine;

namespace framework.ui.huditems 
{
    public class HUDController : HUDItemController
    {
        bool can_hide;
        public bool CanHide
        {
            get { return this.can_hide; }
            protected set { this.can_hide = value; }
        }

        public HUDController(bool canHide, Transform transform) : base(transform)
        {
            this.can_hide = canHide;    
        }

        public override void show()
        {
            // With CanHide false the object keeps whatever active state it has.
            if (!this.CanHide) return;
            this.Owner.gameObject.SetActive(true);
        }

        public override void hide()
        {
            if (!this.CanHide) return;
            this.Owner.gameObject.SetActive(false);
        }
    }
}
