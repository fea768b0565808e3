// Stand-in for Unity's uGUI (UnityEngine.UI: Graphic, Image, GraphicRaycaster, LayoutElement) and CanvasGroup; no drawing, RectTransform positions are screen pixels.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine {
	public sealed class CanvasGroup : Behaviour {
		[SerializeField] private float group_alpha = 1f;
		[SerializeField] private bool blocks_raycasts = true;
		public float alpha { get => group_alpha; set => group_alpha = Mathf.Clamp01(value); }
		/// <summary>
		/// Starts false, where Unity's starts true, and is not serialized; blocked checks only
		/// blocksRaycasts, never this flag.
		/// </summary>
		public bool interactable { get; set; }
		public bool blocksRaycasts { get => blocks_raycasts; set => blocks_raycasts = value; }
	}
}

namespace UnityEngine.UI {
	[RequireComponent(typeof(RectTransform))]
	public abstract class Graphic : UIBehaviour {
		[SerializeField] private Color graphic_color = Color.white;
		[SerializeField] private bool raycast_target = true;
		public Color color { get => graphic_color; set => graphic_color = value; }
		public bool raycastTarget { get => raycast_target; set => raycast_target = value; }
		public RectTransform rectTransform => transform as RectTransform ?? GetComponent<RectTransform>();

		// The screen rectangle: transform.position is the pivot point in pixels, size from sizeDelta.
		internal bool hit(Vector2 point) {
			RectTransform rt = rectTransform;
			if (rt == null) return false;
			Vector3 p = transform.position;
			// Unity's rect size also adds the anchor spread and follows rotation and scale; here
			// only sizeDelta counts, so stretched or rotated elements hit differently.
			Vector2 size = rt.sizeDelta, pivot = rt.pivot;
			return new Rect(p.x - size.x * pivot.x, p.y - size.y * pivot.y, size.x, size.y).Contains(point);
		}
		internal bool blocked() {
			for (Transform t = transform; t != null; t = t.parent) {
				foreach (CanvasGroup g in t.GetComponents<CanvasGroup>()) if (g.enabled && !g.blocksRaycasts) return true;
			}
			return false;
		}
	}

	public abstract class MaskableGraphic : Graphic {
		public bool maskable { get; set; }
	}

	public class Image : MaskableGraphic {
		[SerializeField] private Sprite shown;
		public Sprite sprite { get => shown; set => shown = value; }
	}

	// Raycasts the graphics of its canvas: its object and children, without child subtrees that carry
	// their own GraphicRaycaster (nested canvases).
	public class GraphicRaycaster : UIBehaviour {
		public void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList) {
			var hits = new List<RaycastResult>();
			collect(gameObject, eventData.position, hits);
			hits.Reverse();
			resultAppendList.AddRange(hits);
		}
		private void collect(GameObject go, Vector2 point, List<RaycastResult> hits) {
			if (!go.activeInHierarchy || (go != gameObject && go.GetComponent<GraphicRaycaster>() != null)) return;
			Graphic g = go.GetComponent<Graphic>();
			if (g != null && g.isActiveAndEnabled && g.raycastTarget && g.hit(point) && !g.blocked())
				hits.Add(new RaycastResult { gameObject = go });
			foreach (Transform child in go.transform) collect(child.gameObject, point, hits);
		}
	}

	public class LayoutElement : UIBehaviour { }
}
