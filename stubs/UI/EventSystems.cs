// Stand-in for Unity's UnityEngine.EventSystems: EventSystem with the pointer handling of its input module (hover enter/exit, left click), event data and handler interfaces.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.InputSystem;
using UnityEngine.UI;

namespace UnityEngine.EventSystems {
	public interface IEventSystemHandler { }
	public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
	public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
	public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }

	public abstract class UIBehaviour : MonoBehaviour {
		protected virtual void Awake() { }
	}

	public class PointerEventData {
		public Vector2 position;
		public GameObject pointerEnter;
		public List<GameObject> hovered = new List<GameObject>();
		public RaycastResult pointerCurrentRaycast;
		public PointerEventData(EventSystem eventSystem) { }
	}

	public struct RaycastResult {
		public GameObject gameObject;
	}

	public class EventSystem : UIBehaviour {
		private PointerEventData pointer;

		// The first enabled EventSystem, as Unity's.
		public static EventSystem current => Engine.behaviours.OfType<EventSystem>().FirstOrDefault(e => e.isActiveAndEnabled);

		// All hits of the enabled raycasters, topmost (latest in depth-first order) first.
		public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults) {
			raycastResults.Clear();
			foreach (GraphicRaycaster r in FindObjectsOfType<GraphicRaycaster>()) if (r.isActiveAndEnabled) r.Raycast(eventData, raycastResults);
			var order = new Dictionary<GameObject, int>();
			foreach (GameObject go in Engine.liveObjects()) order[go] = order.Count;
			raycastResults.Sort((a, b) => order[b.gameObject].CompareTo(order[a.gameObject]));
		}

		private void Update() {
			if (current != this || Mouse.current == null) return;
			pointer ??= new PointerEventData(this);
			pointer.position = Mouse.current.position.ReadValue();
			var hits = new List<RaycastResult>();
			RaycastAll(pointer, hits);
			pointer.pointerCurrentRaycast = hits.FirstOrDefault();
			GameObject target = pointer.pointerCurrentRaycast.gameObject;
			hover(target);
			if (target != null && Mouse.current.leftButton.wasPressedThisFrame) {
				for (Transform t = target.transform; t != null; t = t.parent) {
					if (execute<IPointerClickHandler>(t.gameObject, h => h.OnPointerClick(pointer))) break;
				}
			}
		}

		// Exit from the old object up to the common parent, then enter from the new one up to it.
		private void hover(GameObject target) {
			GameObject old = pointer.pointerEnter;
			if (ReferenceEquals(old, target)) return;
			Transform common = null;
			if (old == null || target == null) {
				// Nothing (or a destroyed object) before, or nothing now: every hovered object is left.
				foreach (GameObject go in pointer.hovered.ToArray()) if (go != null) execute<IPointerExitHandler>(go, h => h.OnPointerExit(pointer));
				pointer.hovered.Clear();
			}
			else {
				for (Transform t = target.transform; t != null && common == null; t = t.parent) if (old.transform.IsChildOf(t)) common = t;
				for (Transform t = old.transform; t != null && t != common; t = t.parent) {
					execute<IPointerExitHandler>(t.gameObject, h => h.OnPointerExit(pointer));
					pointer.hovered.Remove(t.gameObject);
				}
			}
			pointer.pointerEnter = target;
			for (Transform t = target?.transform; t != null && t != common; t = t.parent) {
				pointer.hovered.Add(t.gameObject);
				execute<IPointerEnterHandler>(t.gameObject, h => h.OnPointerEnter(pointer));
			}
		}

		// Calls every active and enabled handler of the object; true when there was one.
		private static bool execute<T>(GameObject go, Action<T> call) {
			bool any = false;
			foreach (T handler in go.GetComponents<T>()) {
				if (handler is Behaviour b && !b.isActiveAndEnabled) continue;
				any = true;
				try { call(handler); }
				catch (Exception e) { Debug.LogException(e); }
			}
			return any;
		}
	}
}
