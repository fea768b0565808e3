// Stand-in for Unity's serialisation as far as play needs it: new components and assets get empty
// serialized collections and [Serializable] objects, and Instantiate copies serialized fields deeply,
// pointing references inside the copied hierarchy at the copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	internal static class Serialization {
		private static readonly Dictionary<Type, FieldInfo[]> field_cache = new Dictionary<Type, FieldInfo[]>();

		internal static FieldInfo[] serializedFields(Type type) {
			if (field_cache.TryGetValue(type, out FieldInfo[] cached)) return cached;
			var fields = new List<FieldInfo>();
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (f.IsInitOnly || f.IsNotSerialized) continue;
					if (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) fields.Add(f);
				}
			}
			return field_cache[type] = fields.ToArray();
		}

		internal static bool isSerializableClass(Type t) => t.IsClass && !t.IsAbstract && t != typeof(string) && !typeof(Object).IsAssignableFrom(t)
			&& !typeof(Delegate).IsAssignableFrom(t) && t.IsDefined(typeof(SerializableAttribute), false) && t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null;

		private static bool isList(Type t) => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);

		internal static void initSerializedFields(object target, int depth = 0) {
			// Nesting stops past depth 7 in this stub, while Unity's serializer goes ten levels
			// deep before it stops.
			if (depth > 7) return;
			foreach (FieldInfo f in serializedFields(target.GetType())) {
				Type t = f.FieldType;
				object value = f.GetValue(target);
				if (value != null) {
					if (isSerializableClass(t)) initSerializedFields(value, depth + 1);
					continue;
				}
				if (t.IsArray) f.SetValue(target, Array.CreateInstance(t.GetElementType(), 0));
				else if (isList(t)) f.SetValue(target, Activator.CreateInstance(t));
				else if (isSerializableClass(t)) {
					object created = Activator.CreateInstance(t, true);
					initSerializedFields(created, depth + 1);
					f.SetValue(target, created);
				}
			}
		}

		internal static void copyFields(object from, object to, Dictionary<Object, Object> map) {
			foreach (FieldInfo f in serializedFields(from.GetType())) {
				f.SetValue(to, copyValue(f.GetValue(from), f.FieldType, map));
			}
		}

		private static object copyValue(object value, Type type, Dictionary<Object, Object> map) {
			if (value == null) return null;
			if (value is Object obj) return map.TryGetValue(obj, out Object copy) ? copy : obj;
			Type t = value.GetType();
			if (t.IsPrimitive || t.IsEnum || value is string) return value;
			if (value is Array array) {
				Array result = Array.CreateInstance(t.GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++) result.SetValue(copyValue(array.GetValue(i), t.GetElementType(), map), i);
				return result;
			}
			if (isList(t)) {
				IList result = (IList) Activator.CreateInstance(t);
				foreach (object item in (IList) value) result.Add(copyValue(item, t.GetGenericArguments()[0], map));
				return result;
			}
			if (t.IsValueType) {
				// A fresh box of the struct: its private fields come along, serialized ones are copied deeply.
				copyFields(value, value, map);
				return value;
			}
			if (isSerializableClass(t)) {
				object result = Activator.CreateInstance(t, true);
				copyFields(value, result, map);
				return result;
			}
			// Unity does not serialize other classes, delegates or interfaces: the copy keeps its default.
			return null;
		}
	}

	internal static class Cloner {
		internal static Object instantiate(Object original, Transform parent, Vector3? position, Quaternion? rotation) {
			if (ReferenceEquals(original, null) || original.is_destroyed) throw new ArgumentException("Instantiate: the original is null or destroyed");
			if (original is ScriptableObject so) {
				ScriptableObject copy = (ScriptableObject) Activator.CreateInstance(so.GetType(), true);
				Serialization.copyFields(so, copy, new Dictionary<Object, Object>());
				copy.name = so.name + "(Clone)";
				copy.awake();
				return copy;
			}
			GameObject source = original as GameObject ?? ((Component) original).gameObject;
			var map = new Dictionary<Object, Object>();
			GameObject root = copyObject(source, map);
			foreach (var pair in map.ToArray()) {
				Serialization.copyFields(pair.Key, pair.Value, map);
			}
			root.name = source.name + "(Clone)";
			Transform t = root.transform;
			Vector3 world_position = source.transform.position;
			Quaternion world_rotation = source.transform.rotation;
			if (parent != null) {
				t.parent_transform = parent;
				parent.children.Add(t);
			}
			else {
				root.scene_data = Engine.sceneForNewObjects();
				root.is_asset = root.scene_data == null;
				root.scene_data?.roots.Add(root);
				t.position = world_position;
				t.rotation = world_rotation;
			}
			if (position.HasValue) t.position = position.Value;
			if (rotation.HasValue) t.rotation = rotation.Value;
			if (root.IsLive && root.activeInHierarchy) Engine.awakenHierarchy(root);
			return map[original];
		}

		private static GameObject copyObject(GameObject source, Dictionary<Object, Object> map) {
			GameObject copy = new GameObject(source.name, true);
			map[source] = copy;
			foreach (Component c in source.components) {
				if (c.is_destroyed) continue;
				Component cc = (Component) Activator.CreateInstance(c.GetType(), true);
				copy.attach(cc);
				map[c] = cc;
			}
			foreach (Transform child in source.transform.children) {
				if (child.gameObject.is_destroyed) continue;
				GameObject child_copy = copyObject(child.gameObject, map);
				child_copy.transform.parent_transform = copy.transform;
				copy.transform.children.Add(child_copy.transform);
			}
			return copy;
		}
	}
}
