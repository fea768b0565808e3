/*
 * A pickup that, while a player stands in its trigger, shows an interaction popup and listens to
 * that player's interact event. Interacting spawns a new copy of the equipment prefab, hands it to
 * the player and deactivates the pickup.
 */
using UnityEngine;

namespace cynoro {
  public class EquipmentPickUp : PickUp {
    [SerializeField] private Equipment EquipmentPrefab;
    [SerializeField] private Transform InteractionPopup;

    protected override void onStart() {
      InteractionPopup.gameObject.SetActive(false);
    }

    protected override void playerEnteredTrigger(Player player) {
      if (player == null) {
        return;
      }

      InteractionPopup.gameObject.SetActive(true);
      player.OnInteract += onPlayerInteraction;
    }
    protected override void playerExitTrigger(Player player) {
      if (player == null) {
        return;
      }

      InteractionPopup.gameObject.SetActive(false);
      player.OnInteract -= onPlayerInteraction;
    }

    private void onPlayerInteraction(Player player) {
      // Instantiates a fresh copy each time, so the prefab asset itself is never given to the
      // player.
      Equipment equipment = Object.Instantiate(EquipmentPrefab);
      player.equipNewItem(equipment);
      gameObject.SetActive(false);
    }
  }
}
