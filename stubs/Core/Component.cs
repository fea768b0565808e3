// Stand-in for Unity's Component, Behaviour, Transform and RectTransform (core module).
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine {
	public class Component : Object {
		internal GameObject game_object;
		internal bool awoken, started, enabled_called;

		public GameObject gameObject => game_object;
		public Transform transform => game_object?.transform;
		public override string name { get => game_object != null ? game_object.name : base.name; set { if (game_object != null) game_object.name = value; else base.name = value; } }

		public T GetComponent<T>() => game_object.GetComponent<T>();
		public Component GetComponent(Type type) => game_object.GetComponent(type);
		public T[] GetComponents<T>() => game_object.GetComponents<T>();
		public T GetComponentInChildren<T>() => game_object.GetComponentInChildren<T>();
		public T[] GetComponentsInChildren<T>() => game_object.GetComponentsInChildren<T>();
		public T[] GetComponentsInChildren<T>(bool includeInactive) => game_object.GetComponentsInChildren<T>(includeInactive);
	}

	public class Behaviour : Component {
		[SerializeField] private bool enabled_flag = true;

		public bool enabled {
			get => enabled_flag;
			set {
				if (enabled_flag == value) return;
				enabled_flag = value;
				if (game_object == null || !game_object.IsLive || !game_object.activeInHierarchy || !awoken) return;
				if (value) Engine.enable(this);
				else Engine.disable(this);
			}
		}
		public bool isActiveAndEnabled => enabled_flag && !is_destroyed && game_object != null && game_object.activeInHierarchy && awoken;
	}

	public class Transform : Component {
		[SerializeField] private Vector3 local_position;
		[SerializeField] private Quaternion local_rotation = Quaternion.identity;
		internal Transform parent_transform;
		internal readonly List<Transform> children = new List<Transform>();

		/// <summary>
		/// localPosition can only be set in this stub, while Unity's Transform also reads it.
		/// </summary>
		public Vector3 localPosition { set => local_position = value; }

		public Vector3 position {
			get => parent_transform == null ? local_position : parent_transform.TransformPoint(local_position);
			set => local_position = parent_transform == null ? value : parent_transform.InverseTransformPoint(value);
		}
		public Quaternion rotation {
			get => parent_transform == null ? local_rotation : parent_transform.rotation * local_rotation;
			set => local_rotation = parent_transform == null ? value : Quaternion.Inverse(parent_transform.rotation) * value;
		}

		// Nothing scales a transform here.
		public Vector3 TransformPoint(Vector3 p) => position + rotation * p;
		public Vector3 InverseTransformPoint(Vector3 p) => Quaternion.Inverse(rotation) * (p - position);

		/// <summary>
		/// up, right and forward can only be read here, while Unity's Transform also lets each be
		/// set to turn the transform.
		/// </summary>
		public Vector3 up => rotation * Vector3.up;
		public Vector3 right => rotation * Vector3.right;
		public Vector3 forward => rotation * Vector3.forward;
		public Matrix4x4 localToWorldMatrix => new Matrix4x4 { xAxis = right, yAxis = up, zAxis = forward, offset = position };

		public void SetPositionAndRotation(Vector3 position, Quaternion rotation) {
			this.position = position;
			this.rotation = rotation;
		}
		public void LookAt(Vector3 worldPosition) {
			Vector3 dir = worldPosition - position;
			if (dir != Vector3.zero) rotation = Quaternion.LookRotation(dir, Vector3.up);
		}

		public Transform parent { get => parent_transform; set => SetParent(value, true); }
		public Transform root => parent_transform == null ? this : parent_transform.root;
		public int childCount => children.Count;
		public IEnumerator<Transform> GetEnumerator() => new List<Transform>(children).GetEnumerator();
		public bool IsChildOf(Transform other) {
			for (Transform t = this; t != null; t = t.parent_transform) if (t == other) return true;
			return false;
		}

		// A RectTransform replacing the plain Transform of a UI object keeps its place and children.
		internal void takeOver(Transform old) {
			local_position = old.local_position;
			local_rotation = old.local_rotation;
			parent_transform = old.parent_transform;
			if (parent_transform != null) parent_transform.children[parent_transform.children.IndexOf(old)] = this;
			children.AddRange(old.children);
			foreach (Transform child in children) child.parent_transform = this;
		}

		public void SetParent(Transform newParent) => SetParent(newParent, true);
		public void SetParent(Transform newParent, bool worldPositionStays) {
			if (newParent == parent_transform) return;
			Vector3 world_position = position;
			Quaternion world_rotation = rotation;
			bool was_active = gameObject.activeInHierarchy, was_live = gameObject.IsLive;
			if (parent_transform != null) parent_transform.children.Remove(this);
			else gameObject.scene_data?.roots.Remove(gameObject);
			SceneData old_scene = root.gameObject.scene_data;
			parent_transform = newParent;
			if (newParent != null) {
				newParent.children.Add(this);
				gameObject.scene_data = null;
			}
			else {
				gameObject.scene_data = old_scene ?? Engine.sceneForNewObjects();
				gameObject.scene_data?.roots.Add(gameObject);
			}
			if (worldPositionStays) {
				position = world_position;
				rotation = world_rotation;
			}
			Engine.hierarchyChanged(gameObject, was_live, was_active);
		}
	}

	/// <summary>
	/// This stub's RectTransform keeps only a pivot and a sizeDelta, and neither moves the object,
	/// while Unity's also has anchors, anchoredPosition and offsets that place the rectangle.
	/// </summary>
	public class RectTransform : Transform {
		[SerializeField] private Vector2 pivot_point = new Vector2(0.5f, 0.5f);
		[SerializeField] private Vector2 size_delta = new Vector2(100, 100);
		public Vector2 pivot { get => pivot_point; set => pivot_point = value; }
		public Vector2 sizeDelta { get => size_delta; set => size_delta = value; }
	}
}
