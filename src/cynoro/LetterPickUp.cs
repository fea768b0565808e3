/*
 * A pickup that, when the player interacts, adds a letter of its serialized type to the player's
 * notebook instead of handing out equipment. Entering the trigger shows the popup and subscribes
 * to the player's interact event, and exiting hides the popup and unsubscribes.
 */
using System;
using UnityEngine;

namespace cynoro {
  public class LetterPickUp : PickUp {
    [SerializeField] private LetterType LetterType;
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
      Notebook notebook = Array.Find(
        player.PlayerEquipment, (Equipment e) => e is Notebook) as Notebook;

      // If the player's equipment holds no notebook, the interaction does nothing and the pickup
      // stays active.
      if (notebook == null) {
        return;
      }

      LetterNotebookItem item = new LetterNotebookItem(this.LetterType);
      notebook.addItem(item);

      gameObject.SetActive(false);
    }
  }
}
