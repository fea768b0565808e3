/*
 * A scene component that builds the InventoryManager in Start from the serialized slot count and
 * animator, then exposes it and forwards add and remove calls to it. The inventory field stays
 * null until Start has run, so callers must wait until then.
 */
using UnityEngine;

namespace cynoro {
  public class InventoryManagerController : MonoBehaviour {
    [SerializeField] private int Elements;
    [SerializeField] private Animator Animator;

    private InventoryManager inventory;

    public int AvailableElements {
      get { return Elements; }
    }

    private void Start() {
      InventoryManagerInfo info;
      info.animator = Animator;
      info.element_slots = Elements;
      inventory = new InventoryManager(info);
    }

    public InventoryManager getInventory() {
      return inventory;
    }

    public void addEquipment(Equipment equipment) {
      inventory.addEquipment(equipment);
    }

    public void removeEquipment(Equipment equipment) {
      inventory.removeEquipment(equipment);
    }
  }
}
