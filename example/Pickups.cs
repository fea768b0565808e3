// The level's and the viewport's part for the equipment and letter pickups, the inventory and the notebook UI.
using System;
using TMPro;
using UnityEngine;
using UnityEngine.Experimental.Rendering.Universal;
using UnityEngine.UI;
using cynoro;

namespace Example {
	public static partial class Project {
		private static void viewportPickups(GameObject viewport) {
			// The controller starts before the UI that subscribes to its inventory (same object, added first).
			GameObject inventory = child(viewport, "Inventory", Vector3.zero, typeof(Animator), typeof(InventoryManagerController), typeof(InventoryManagerHandle), typeof(InventoryUI));
			InventoryManagerController controller = inventory.GetComponent<InventoryManagerController>();
			set(controller, "Elements", 4);
			set(controller, "Animator", inventory.GetComponent<Animator>());
			InventoryUI ui = inventory.GetComponent<InventoryUI>();
			set(ui, "inventory_controller", controller);
			set(ui, "Container", child(inventory, "Slots", Vector3.zero).transform);
			set(ui, "Prefab", EngineHost.prefab("InventorySlot", go => {
				InventoryUIElement slot = go.AddComponent<InventoryUIElement>();
				Image icon = child(go, "Icon", Vector3.zero, typeof(Image)).GetComponent<Image>();
				icon.color = new Color(1, 1, 1, 0);
				set(slot, "ContentField", icon);
				foreach (string corner in new[] { "TopLeft", "TopRight", "BottomLeft", "BottomRight" }) {
					Sprite deselected = sprite(corner + "Deselected");
					GameObject image = child(go, corner, Vector3.zero, typeof(Image));
					image.GetComponent<Image>().sprite = deselected;
					set(slot, corner, image.transform);
					set(slot, corner + "Selected", sprite(corner + "Selected"));
					set(slot, corner + "Deselected", deselected);
				}
			}).GetComponent<InventoryUIElement>());

			GameObject notebook = child(viewport, "NotebookUI", Vector3.zero, typeof(NotebookUI));
			set(notebook.GetComponent<NotebookUI>(), "Container", child(notebook, "Entries", Vector3.zero).transform);
			set(notebook.GetComponent<NotebookUI>(), "Prefab", EngineHost.prefab("NotebookEntry", go => {
				set(go.AddComponent<NotebookUIElement>(), "ContentField", go.AddComponent<TextMeshProUGUI>());
			}).GetComponent<NotebookUIElement>());
		}

		private static void levelPickups() {
			equipmentPickUp("Flashlight", item<Flashlight>("Flashlight", (go, flashlight) => {
				// The beam reaches out along the flashlight's up axis, which FlashlightMovement turns to the mouse.
				set(flashlight, "Light", child(go, "FlashlightBeam", Vector3.up, typeof(Light2D)).GetComponent<Light2D>());
				go.AddComponent<FlashlightMovement>();
			}), new Vector3(14, 0, 0));
			letterPickUp(LetterType.O, new Vector3(16, 0, 0));
			equipmentPickUp("Notebook", item<Notebook>("Notebook"), new Vector3(18, 0, 0));
			letterPickUp(LetterType.G, new Vector3(20, 0, 0));
		}

		// An Equipment prefab named after the item, with its inventory icon.
		private static T item<T>(string name, Action<GameObject, T> setup = null) where T : Equipment => EngineHost.prefab(name, go => {
			T equipment = go.AddComponent<T>();
			set(equipment, "InventoryIcon", sprite(name));
			setup?.Invoke(go, equipment);
		}).GetComponent<T>();

		// A pickup lying on the floor: its trigger, its sprite and the interaction popup shown while in range.
		private static T pickUp<T>(string name, Vector3 position) where T : PickUp {
			GameObject go = place(name, position, typeof(SpriteRenderer), typeof(T));
			go.GetComponent<SpriteRenderer>().sprite = sprite(name);
			box(go, Vector2.one, true);
			set(go.GetComponent<T>(), "InteractionPopup", popup(go));
			return go.GetComponent<T>();
		}

		// Any equipment, e.g. equipmentPickUp("KeyCard", item<KeyCard>("KeyCard", (go, card) => set(card, "DoorKey", key)), position).
		private static EquipmentPickUp equipmentPickUp(string name, Equipment prefab, Vector3 position) {
			EquipmentPickUp pickup = pickUp<EquipmentPickUp>(name + "PickUp", position);
			set(pickup, "EquipmentPrefab", prefab);
			return pickup;
		}

		private static void letterPickUp(LetterType letter, Vector3 position) =>
			set(pickUp<LetterPickUp>("Letter" + letter, position), "LetterType", letter);
	}
}
