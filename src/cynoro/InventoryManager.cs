using System;
using System.Collections.Generic;
using UnityEngine;

namespace cynoro {
  /// <summary>
  /// Holds equipment in slots up to element_slots entries, a new item taking the first free slot,
  /// and raises events that UI listeners mirror slot by slot.
  /// </summary>
  public class InventoryManager {
    public delegate void InventoryEvent(Equipment equipment);
    public delegate void InventorySelectionEvent(Equipment equipment, int index);
    public InventoryEvent onEquipmentAdded;
    public InventoryEvent onEquipmentRemoved;
    public InventorySelectionEvent onEquipmentSelectionIndexChanged;

    private InventoryManagerInfo manager_info;
    private bool is_visible;
    private List<Equipment> stored_equipment;
    private int current_selection_index;

    public bool IsVisible {
      get { return is_visible; }
    }

    public InventoryManager(InventoryManagerInfo info) {
      manager_info = info;
      is_visible = false;
      stored_equipment = new List<Equipment>();
      current_selection_index = 0;
    }

    public void show() {
      manager_info.animator.SetBool("IsOpen", true);
      is_visible = true;
    }

    public void hide() {
      manager_info.animator.SetBool("IsOpen", false);
      is_visible = false;
    }

    public void addEquipment(Equipment equipment) {
      // Uses equality, so element_slots must be the fixed cap; adding at capacity is logged and
      // dropped without raising onEquipmentAdded. A removed item leaves its slot free (null).
      int free_slot = stored_equipment.IndexOf(null);
      if (free_slot < 0 && stored_equipment.Count == manager_info.element_slots) {
        Debug.Log("Inventory is full!");
        return;
      }

      // Duplicates are matched by Unity instance ID, so adding the same object twice is ignored
      // silently.
      Equipment item = stored_equipment.Find(stored => stored != null && stored.GetInstanceID() == equipment.GetInstanceID());
      if (item == null) {
        if (free_slot < 0) {
          stored_equipment.Add(equipment);
        } else {
          stored_equipment[free_slot] = equipment;
        }

        if (onEquipmentAdded != null) {
          onEquipmentAdded(equipment);
        }
      }
    }

    public void removeEquipment(Equipment equipment) {
      Equipment item = stored_equipment.Find(stored => stored != null && stored.GetInstanceID() == equipment.GetInstanceID());
      if (item != null) {
        // The slot is freed rather than removed, so later items keep their indices, as the UI
        // slots do.
        stored_equipment[stored_equipment.IndexOf(item)] = null;
        if (onEquipmentRemoved != null) {
          onEquipmentRemoved(equipment);
        }
      }
    }

    public void selectNextEquipmentSlot() {
      // Wraps to slot 0 after the last slot; with 4 slots, index 3 becomes 0.
      current_selection_index = (current_selection_index + 1) % manager_info.element_slots;

      // Equip state changes only when a listener is attached, because the whole block sits inside
      // this check.
      if (onEquipmentSelectionIndexChanged != null) {
        Equipment equipment = null;
        // Empty slots, freed or past the stored count, report null and leave the current equipment
        // equipped.
        if (current_selection_index < stored_equipment.Count) {
          equipment = stored_equipment[current_selection_index];
        }

        if (equipment != null) {
          foreach (Equipment equipped_equipment in stored_equipment) {
            equipped_equipment?.unequip();
          }

          equipment.equip();
        }

        onEquipmentSelectionIndexChanged(equipment, current_selection_index);
      }
    }

    public void selectPreviousEquipmentSlot() {
      current_selection_index--;
      if (current_selection_index < 0) {
        // Wraps backwards; with 4 slots, index 0 becomes 3.
        current_selection_index = manager_info.element_slots - 1;
      }

      if (onEquipmentSelectionIndexChanged != null) {
        Equipment equipment = null;
        if (current_selection_index < stored_equipment.Count) {
          equipment = stored_equipment[current_selection_index];
        }

        if (equipment != null) {
          foreach (Equipment equipped_equipment in stored_equipment) {
            equipped_equipment?.unequip();
          }
          
          equipment.equip();
        }
        onEquipmentSelectionIndexChanged(equipment, current_selection_index);
      }
    }
  }
}
