// Stand-in for Unity's uGUI (UnityEngine.UI: Graphic, Image, GraphicRaycaster, LayoutElement) and CanvasGroup; no drawing, RectTransform positions are screen pixels.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine {
	public sealed class CanvasGroup : Behaviour {
		[SerializeField] private float m_Alpha = 1f;
		[SerializeField] private bool m_Interactable = true, m_BlocksRaycasts = true;
		public float alpha { get => m_Alpha; set => m_Alpha = Mathf.Clamp01(value); }
		public bool interactable { get => m_Interactable; set => m_Interactable = value; }
		public bool blocksRaycasts { get => m_BlocksRaycasts; set => m_BlocksRaycasts = value; }
	}
}

namespace UnityEngine.UI {
	[RequireComponent(typeof(RectTransform))]
	public abstract class Graphic : UIBehaviour {
		[SerializeField] protected Color m_Color = Color.white;
		[SerializeField] private bool m_RaycastTarget = true;
		public virtual Color color { get => m_Color; set => m_Color = value; }
		public virtual bool raycastTarget { get => m_RaycastTarget; set => m_RaycastTarget = value; }
		public RectTransform rectTransform => transform as RectTransform ?? GetComponent<RectTransform>();

		// The screen rectangle: transform.position is the pivot point in pixels, size from sizeDelta.
		internal bool hit(Vector2 point) {
			RectTransform rt = rectTransform;
			if (rt == null) return false;
			Vector3 p = transform.position;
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
		[SerializeField] private bool m_Maskable = true;
		public bool maskable { get => m_Maskable; set => m_Maskable = value; }
	}

	public class Image : MaskableGraphic {
		[SerializeField] private Sprite m_Sprite;
		public Sprite sprite { get => m_Sprite; set => m_Sprite = value; }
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
				hits.Add(new RaycastResult { gameObject = go, module = this, screenPosition = point });
			foreach (Transform child in go.transform) collect(child.gameObject, point, hits);
		}
	}

	public class LayoutElement : UIBehaviour { }
}
