// Stand-in for Unity's UnityEngine.Object (core module): instance ids, Unity's null rule, deferred
// Destroy, Instantiate as a live deep copy, and the Find functions over the loaded scenes.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Object {
		private static int next_instance_id = 1;
		private readonly int instance_id;
		internal bool is_destroyed;
		[SerializeField] private string object_name = "";

		public Object() {
			instance_id = next_instance_id++;
		}

		public virtual string name { get => object_name; set => object_name = value ?? ""; }
		public int GetInstanceID() => instance_id;

		public override string ToString() => $"{name} ({GetType().FullName})";
		/// <summary>
		/// Equality is reference identity only, so a destroyed object's Equals(null) gives false in
		/// this stub, unlike Unity, whose Equals uses the same null rule as ==.
		/// </summary>
		public override bool Equals(object other) => ReferenceEquals(this, other);
		public override int GetHashCode() => instance_id;

		private static bool isAlive(Object o) => !ReferenceEquals(o, null) && !o.is_destroyed;
		public static implicit operator bool(Object o) => isAlive(o);
		public static bool operator ==(Object a, Object b) {
			bool a_alive = isAlive(a), b_alive = isAlive(b);
			if (!a_alive || !b_alive) return a_alive == b_alive;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);

		public static void Destroy(Object obj) {
			if (isAlive(obj) && !Engine.pending_destroys.Contains(obj)) Engine.pending_destroys.Add(obj);
		}
		public static void DestroyImmediate(Object obj) {
			if (isAlive(obj)) Engine.destroyNow(obj);
		}

		public static void DontDestroyOnLoad(Object target) {
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go == null) return;
			go.transform.root.gameObject.dont_destroy_on_load = true;
		}

		public static T Instantiate<T>(T original) where T : Object => (T) Cloner.instantiate(original, null, null, null);
		public static T Instantiate<T>(T original, Transform parent) where T : Object => (T) Cloner.instantiate(original, parent, null, null);
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T) Cloner.instantiate(original, null, position, rotation);

		public static T FindObjectOfType<T>() => findAll(typeof(T), false).OfType<T>().FirstOrDefault();
		public static Object FindObjectOfType(Type type) => findAll(type, false).FirstOrDefault();
		public static T[] FindObjectsOfType<T>() => FindObjectsOfType<T>(false);
		public static T[] FindObjectsOfType<T>(bool includeInactive) => findAll(typeof(T), includeInactive).OfType<T>().ToArray();

		private static IEnumerable<Object> findAll(Type type, bool includeInactive) {
			foreach (GameObject go in Engine.liveObjects()) {
				if (!includeInactive && !go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) yield return go;
				foreach (Component c in go.components.ToArray()) {
					if (!c.is_destroyed && type.IsInstanceOfType(c)) yield return c;
				}
			}
		}
	}
}
