// Stand-in for Unity's 2D physics (Collider2D, BoxCollider2D): trigger overlaps only, no simulation.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Collider2D : Behaviour {
		[SerializeField] private bool is_trigger;

		public bool isTrigger { get => is_trigger; set => is_trigger = value; }
		internal virtual Vector2 shapeSize => Vector2.zero;

		// The world box around the shape's four corners (moved by the transform), flat at its z.
		public Bounds bounds {
			get {
				Vector2 h = shapeSize * 0.5f, min = Vector2.positiveInfinity, max = Vector2.negativeInfinity;
				foreach (Vector2 corner in new[] { -h, h, new Vector2(h.x, -h.y), new Vector2(-h.x, h.y) }) {
					Vector2 p = transform.TransformPoint(corner);
					min = Vector2.Min(min, p);
					max = Vector2.Max(max, p);
				}
				float z = transform.position.z;
				Bounds b = new Bounds();
				b.SetMinMax(new Vector3(min.x, min.y, z), new Vector3(max.x, max.y, z));
				return b;
			}
		}
	}

	public class BoxCollider2D : Collider2D {
		[SerializeField] private Vector2 box_size = Vector2.one;
		public Vector2 size { set => box_size = value; }
		internal override Vector2 shapeSize => box_size;
	}

	// Each frame: the pairs of enabled colliders on active live objects, one of them a trigger, whose
	// boxes overlap (touching edges do not). A pair that ends (apart, disabled, deactivated, destroyed)
	// gets OnTriggerExit2D, then a new pair gets OnTriggerEnter2D, on every MonoBehaviour of both objects.
	internal static class Physics2DEngine {
		private static readonly List<(Collider2D, Collider2D)> touching = new List<(Collider2D, Collider2D)>();

		internal static void step() {
			Collider2D[] colliders = Engine.liveObjects().Where(go => go.activeInHierarchy)
				.SelectMany(go => go.GetComponents<Collider2D>()).Where(c => c.enabled).ToArray();
			var now = new List<(Collider2D, Collider2D)>();
			for (int i = 0; i < colliders.Length; i++) {
				Bounds bi = colliders[i].bounds;
				for (int j = i + 1; j < colliders.Length; j++) {
					Collider2D a = colliders[i], b = colliders[j];
					if (a.gameObject == b.gameObject || !(a.isTrigger || b.isTrigger) || !overlap(bi, b.bounds)) continue;
					now.Add(a.GetInstanceID() < b.GetInstanceID() ? (a, b) : (b, a));
				}
			}
			var ended = touching.Except(now).ToArray();
			var started = now.Except(touching).ToArray();
			touching.Clear();
			touching.AddRange(now);
			foreach (var pair in ended) notify(pair, "OnTriggerExit2D");
			foreach (var pair in started) notify(pair, "OnTriggerEnter2D");
		}

		private static bool overlap(Bounds a, Bounds b) => a.min.x < b.max.x && b.min.x < a.max.x && a.min.y < b.max.y && b.min.y < a.max.y;

		private static void notify((Collider2D a, Collider2D b) pair, string message) {
			send(pair.a, pair.b, message);
			send(pair.b, pair.a, message);
		}

		// Disabled MonoBehaviours get it too, as in Unity; a destroyed object's do not.
		private static void send(Collider2D to, Collider2D other, string message) {
			GameObject go = to.gameObject;
			if (ReferenceEquals(go, null) || go.is_destroyed) return;
			foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>()) {
				if (!mb.is_destroyed) Engine.send(mb, message, other);
			}
		}

		internal static void reset() => touching.Clear();
	}
}
