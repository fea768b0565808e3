/*
 * One line of the notebook HUD, showing a NotebookItem's string form in a text field.
 */
using framework.ui.huditems;
using TMPro;
using UnityEngine;

namespace cynoro
{
    class NotebookUIElement : MonoBehaviour, IHUDItem
    {
        [SerializeField] private TMP_Text ContentField;
        
        private HUDItemController hud_item_controller;
        private NotebookItem notebook_item;

        public HUDItemController Control
        {
            get
            {
                // The controller is created on first access, wrapping this element's transform,
                // and reused after that.
                if (hud_item_controller == null)
                {
                    hud_item_controller = new HUDItemController(transform);
                }

                return hud_item_controller;
            }
        }

        public void store(NotebookItem item)
        {
            notebook_item = item;
            ContentField.text = notebook_item.ToString();
        }
    }
}
