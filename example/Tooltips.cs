// The level's and the viewport's part for the tooltip HUD and the event system of the viewport.
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using framework.ui;
using framework.ui.hud;

namespace Example {
	public static partial class Project {
		// The inventory panel's screen rect: its pivot point and size in pixels (bottom right).
		public static readonly Vector2 INVENTORY_PANEL = new Vector2(1700, 100), INVENTORY_PANEL_SIZE = new Vector2(400, 160);

		private static void viewportTooltips(GameObject viewport) {
			// The viewport is the canvas: its raycaster and the event system that hovers and clicks through it.
			viewport.AddComponent<GraphicRaycaster>();
			child(viewport, "EventSystem", Vector3.zero, typeof(EventSystem));

			GameObject hud = child(viewport, "ToolTipHUD", Vector3.zero, typeof(ToolTipHUD));
			GameObject tip = child(hud, "ToolTip", Vector3.zero, typeof(RectTransform), typeof(ToolTip));
			ToolTip tool_tip = tip.GetComponent<ToolTip>();
			set(tool_tip, "HeaderField", child(tip, "Header", Vector3.zero, typeof(RectTransform), typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>());
			set(tool_tip, "ContentField", child(tip, "Content", Vector3.zero, typeof(RectTransform), typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>());
			set(tool_tip, "CharacterWrapLimit", 40);

			// The inventory panel (Pickups.cs) gets its screen rect and the trigger of its tooltip.
			GameObject inventory = viewport.GetComponentInChildren<cynoro.InventoryUI>(true).gameObject;
			if (inventory.GetComponent<Image>() == null) inventory.AddComponent<Image>().sprite = sprite("InventoryPanel");
			inventory.transform.position = INVENTORY_PANEL;
			((RectTransform) inventory.transform).sizeDelta = INVENTORY_PANEL_SIZE;
			// Its slots stand at the screen's corner (no layout group places them here), so their images take
			// no raycasts and the mouse starting at (0, 0) hovers nothing of the panel.
			object slot = typeof(cynoro.InventoryUI).GetField("Prefab", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(inventory.GetComponent<cynoro.InventoryUI>());
			foreach (Image image in ((Component) slot).GetComponentsInChildren<Image>(true)) image.raycastTarget = false;
			ToolTipTrigger trigger = inventory.AddComponent<ToolTipTrigger>();
			set(trigger, "Header", "Inventory");
			set(trigger, "Content", "i opens it, q and e choose the item to hold.");
		}
	}
}
