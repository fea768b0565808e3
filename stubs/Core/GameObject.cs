// Stand-in for Unity's UnityEngine.GameObject (core module): components, activation with its
// messages, scenes, and the component lookups by class or interface.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine {
	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal SceneData scene_data;
		internal bool is_asset;
		internal bool dont_destroy_on_load;
		[SerializeField] private bool active_self = true;
		[SerializeField] private int layer_index;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, new Type[0]) { }
		public GameObject(string name, params Type[] components) {
			this.name = name;
			Engine.placeNew(this);
			attach(new Transform());
			foreach (Type t in components) AddComponent(t);
		}
		// Used by Instantiate: no Transform yet, the copy's components come from the original.
		internal GameObject(string name, bool bare) {
			this.name = name;
		}

		public Transform transform => (Transform) components[0];
		/// <summary>
		/// No tag is set by default, so a new object's tag reads null in this stub, unlike Unity,
		/// where it reads "Untagged".
		/// </summary>
		public string tag { get; set; }
		public int layer { get => layer_index; set => layer_index = value; }
		public bool activeSelf => active_self;
		public bool activeInHierarchy => active_self && !is_destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public Scene scene => new Scene(transform.root.gameObject.scene_data);

		// Whether the object takes part in play: in a loaded scene, not an asset, not being built.
		internal bool IsLive => !is_destroyed && !is_asset && transform.root.gameObject.scene_data is SceneData d && d.awake;

		internal void attach(Component c) {
			c.game_object = this;
			components.Add(c);
		}

		public void SetActive(bool value) {
			if (active_self == value) return;
			bool was = activeInHierarchy;
			active_self = value;
			if (!IsLive) return;
			bool now = activeInHierarchy;
			if (!was && now) Engine.activateHierarchy(this);
			else if (was && !now) Engine.deactivateHierarchy(this);
		}

		public T AddComponent<T>() where T : Component => (T) AddComponent(typeof(T));
		public Component AddComponent(Type type) {
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true)) {
				Type needed = req.required;
				if (GetComponent(needed) == null && !Engine.adding.Contains(needed)) {
					Engine.adding.Add(type);
					try { AddComponent(needed); } finally { Engine.adding.Remove(type); }
				}
			}
			if (type == typeof(RectTransform) && !(components[0] is RectTransform)) {
				RectTransform rect = new RectTransform();
				rect.takeOver(transform);
				components[0] = rect;
				rect.game_object = this;
				return rect;
			}
			Component c = (Component) Activator.CreateInstance(type, true);
			Serialization.initSerializedFields(c);
			attach(c);
			if (IsLive && activeInHierarchy) Engine.awaken(c);
			return c;
		}

		public T GetComponent<T>() => (T) (object) GetComponent(typeof(T));
		public Component GetComponent(Type type) => components.FirstOrDefault(c => !c.is_destroyed && type.IsInstanceOfType(c));
		public T[] GetComponents<T>() => components.Where(c => !c.is_destroyed).OfType<T>().ToArray();

		// Self first, then children depth first.
		internal IEnumerable<GameObject> hierarchy(bool includeInactive) {
			if (!includeInactive && !activeInHierarchy) yield break;
			yield return this;
			foreach (Transform child in transform.children.ToArray()) {
				foreach (GameObject go in child.gameObject.hierarchy(includeInactive)) yield return go;
			}
		}
		public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);
		public T GetComponentInChildren<T>(bool includeInactive) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
		public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
		public T[] GetComponentsInChildren<T>(bool includeInactive) => hierarchy(includeInactive).SelectMany(go => go.GetComponents<T>()).ToArray();

		/// <summary>
		/// Only the whole object name is compared here, while Unity's GameObject.Find also takes a
		/// path with '/' through the hierarchy.
		/// </summary>
		public static GameObject Find(string name) => Engine.liveObjects().FirstOrDefault(go => go.activeInHierarchy && go.name == name);
	}
}
