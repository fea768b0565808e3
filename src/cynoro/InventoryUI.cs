/*
 * Builds one UI slot per inventory element under the container and mirrors the inventory through
 * its events. An added item fills the first empty slot, a removed item clears the slot holding it
 * by instance ID, and a selection change highlights only the slot at the new index. The first slot
 * starts selected, which matches the inventory's initial selection index of zero.
 */
using System.Collections.Generic;
using UnityEngine;

namespace cynoro {
  public class InventoryUI : framework.ui.hud.HUD {
    [SerializeField] private InventoryManagerController inventory_controller;
    [SerializeField] private Transform Container;
    [SerializeField] private InventoryUIElement Prefab;

    private List<InventoryUIElement> ui_elements;

    protected override void Start() {
      base.Start();
      ui_elements = new List<InventoryUIElement>();
      for(int i = 0; i < inventory_controller.AvailableElements; i++) {
        InventoryUIElement element = Instantiate(Prefab);
        element.transform.position = Vector3.zero;
        element.transform.rotation = Quaternion.identity;
        element.transform.SetParent(Container);
        
        ui_elements.Add(element);
      }
      
      // Relies on the controller's Start having already created the inventory, because
      // getInventory returns the field that Start sets.
      inventory_controller.getInventory().onEquipmentAdded += onEquipmentAdded;
			inventory_controller.getInventory().onEquipmentRemoved += onEquipmentRemoved;
			inventory_controller.getInventory().onEquipmentSelectionIndexChanged += onEquipmentSelectionIndexChanged;

      ui_elements[0].select();
    }

    private void onEquipmentAdded(Equipment equipment) {
      // Fills the first empty slot, as the inventory does, so the UI order matches the inventory.
      InventoryUIElement element = ui_elements.Find(candidate => {
        return !candidate.IsStored;
      });

      if (element) {
        element.store(equipment);
      }
    }

    private void onEquipmentRemoved(Equipment equipment) {
      InventoryUIElement element = ui_elements.Find(candidate => {
        return candidate.IsStored && candidate.Equipment.GetInstanceID() == equipment.GetInstanceID();
      });

      if (element) {
        element.clear();
      }
    }

    private void onEquipmentSelectionIndexChanged(Equipment equipment, int index) {
      foreach(InventoryUIElement element in ui_elements) {
        element.deselect();
      }

      // The index comes from the inventory's wrapping selection, which stays below element_slots,
      // the same count used to build these elements.
      ui_elements[index].select();
    }
  }
}
