/*
 * Finds the scene's InventoryManagerController and returns its inventory manager, or null when
 * there is no controller.
 */
using UnityEngine;

namespace cynoro {
  internal class InventoryManagerHandle : framework.utilities.InstanceHandle<InventoryManager> {
    protected override InventoryManager getHandle() {
      InventoryManagerController controller = Object.FindObjectOfType<InventoryManagerController>();
      if (controller == null) {
        return null;
      }

      return controller.getInventory();
    }
  }
}
