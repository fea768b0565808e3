/*
 * A HUD item with no behaviour beyond a HUDItemController over its own transform, made the first
 * time Control is read.
 */
using UnityEngine;
using framework.components;

namespace framework.ui.huditems 
{
    public class EmptyHUDItem : BaseMonoBehaviour, IHUDItem
    {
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
    }
}
