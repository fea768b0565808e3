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
		public T GetComponentInParent<T>() => game_object.GetComponentInParent<T>();
	}

	public class Behaviour : Component {
		[SerializeField] private bool m_Enabled = true;

		public bool enabled {
			get => m_Enabled;
			set {
				if (m_Enabled == value) return;
				m_Enabled = value;
				if (game_object == null || !game_object.IsLive || !game_object.activeInHierarchy || !awoken) return;
				if (value) Engine.enable(this);
				else Engine.disable(this);
			}
		}
		public bool isActiveAndEnabled => m_Enabled && !is_destroyed && game_object != null && game_object.activeInHierarchy && awoken;
	}

	public class Transform : Component, IEnumerable<Transform> {
		[SerializeField] private Vector3 m_LocalPosition;
		[SerializeField] private Quaternion m_LocalRotation = Quaternion.identity;
		[SerializeField] private Vector3 m_LocalScale = Vector3.one;
		internal Transform parent_transform;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get => m_LocalPosition; set => m_LocalPosition = value; }
		public Vector3 lossyScale => parent_transform == null ? m_LocalScale : Vector3.Scale(parent_transform.lossyScale, m_LocalScale);

		public Vector3 position {
			get => parent_transform == null ? m_LocalPosition : parent_transform.TransformPoint(m_LocalPosition);
			set => m_LocalPosition = parent_transform == null ? value : parent_transform.InverseTransformPoint(value);
		}
		public Quaternion rotation {
			get => parent_transform == null ? m_LocalRotation : parent_transform.rotation * m_LocalRotation;
			set => m_LocalRotation = parent_transform == null ? value : Quaternion.Inverse(parent_transform.rotation) * value;
		}

		public Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);
		public Vector3 InverseTransformPoint(Vector3 p) {
			Vector3 local = Quaternion.Inverse(rotation) * (p - position);
			Vector3 s = lossyScale;
			return new Vector3(s.x != 0 ? local.x / s.x : 0, s.y != 0 ? local.y / s.y : 0, s.z != 0 ? local.z / s.z : 0);
		}

		public Vector3 up { get => rotation * Vector3.up; set => rotation = Quaternion.FromToRotation(Vector3.up, value); }
		public Vector3 right { get => rotation * Vector3.right; set => rotation = Quaternion.FromToRotation(Vector3.right, value); }
		public Vector3 forward => rotation * Vector3.forward;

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
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
		public bool IsChildOf(Transform other) {
			for (Transform t = this; t != null; t = t.parent_transform) if (t == other) return true;
			return false;
		}

		// A RectTransform replacing the plain Transform of a UI object keeps its place and children.
		internal void takeOver(Transform old) {
			m_LocalPosition = old.m_LocalPosition;
			m_LocalRotation = old.m_LocalRotation;
			m_LocalScale = old.m_LocalScale;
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

	public class RectTransform : Transform {
		[SerializeField] private Vector2 m_Pivot = new Vector2(0.5f, 0.5f);
		[SerializeField] private Vector2 m_SizeDelta = new Vector2(100, 100);
		public Vector2 pivot { get => m_Pivot; set => m_Pivot = value; }
		public Vector2 sizeDelta { get => m_SizeDelta; set => m_SizeDelta = value; }
	}
}
