/*
 * A single inventory slot in the HUD. It holds one equipment reference, shows that equipment's
 * icon in the content image, and swaps the four corner images between selected and deselected
 * sprites. Storing makes the content opaque and clearing makes it fully transparent, so an empty
 * slot shows nothing. InventoryUI uses IsStored to find free slots and to locate the slot that
 * holds an item.
 */
using framework.ui.huditems;
using UnityEngine;
using UnityEngine.UI;

namespace cynoro {
  public class InventoryUIElement : MonoBehaviour, IHUDItem {
    [SerializeField] private Image ContentField;
    [SerializeField] private Transform TopLeft;
    [SerializeField] private Transform TopRight;
    [SerializeField] private Transform BottomLeft;
    [SerializeField] private Transform BottomRight;
    [SerializeField] private Sprite TopLeftSelected;
    [SerializeField] private Sprite TopRightSelected;
    [SerializeField] private Sprite BottomLeftSelected;
    [SerializeField] private Sprite BottomRightSelected;
    [SerializeField] private Sprite TopLeftDeselected;
    [SerializeField] private Sprite TopRightDeselected;
    [SerializeField] private Sprite BottomLeftDeselected;
    [SerializeField] private Sprite BottomRightDeselected;

    private HUDItemController hud_item_controller;
    private bool is_selected;
    private Equipment equipment;

    /// <summary>
    /// Created on first access, so it wraps this element's transform even if Start has not run yet.
    /// </summary>
    public HUDItemController Control {
      get {
        if (hud_item_controller == null) {
          hud_item_controller = new HUDItemController(transform);
        }
        return hud_item_controller;
      }
    }

    public bool IsSelected {
      get { return is_selected; }
    }

    public bool IsStored {
      get { return equipment != null; }
    }

    public Equipment Equipment {
      get { return equipment; }
    }

    private void Start() {
      is_selected = false;
      equipment = null;
    }

    public void store(Equipment inEquipment) {
      equipment = inEquipment;
      ContentField.sprite = equipment.Icon;
      // Alpha 1 makes the icon visible, while clear drops the sprite and sets alpha 0.
      ContentField.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
    }

    public void clear() {
      equipment = null;
      ContentField.sprite = null;
      ContentField.color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
    }

    public void select() {
      // Each corner Transform must carry an Image component, which is fetched again on every call.
      TopLeft.GetComponent<Image>().sprite = TopLeftSelected;
      TopRight.GetComponent<Image>().sprite = TopRightSelected;
      BottomLeft.GetComponent<Image>().sprite = BottomLeftSelected;
      BottomRight.GetComponent<Image>().sprite = BottomRightSelected;

      is_selected = true;
    }

    public void deselect() {
      TopLeft.GetComponent<Image>().sprite = TopLeftDeselected;
      TopRight.GetComponent<Image>().sprite = TopRightDeselected;
      BottomLeft.GetComponent<Image>().sprite = BottomLeftDeselected;
      BottomRight.GetComponent<Image>().sprite = BottomRightDeselected;

      is_selected = false;
    }
  }
}
