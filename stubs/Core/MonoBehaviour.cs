// Stand-in for Unity's MonoBehaviour and ScriptableObject (core module).
using System;
using System.Collections;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class MonoBehaviour : Behaviour {
		public Coroutine StartCoroutine(IEnumerator routine) => Coroutines.start(this, routine, null);
		public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
		public Coroutine StartCoroutine(string methodName, object value) {
			MethodInfo m = Engine.findMessage(GetType(), methodName);
			if (m == null) {
				Debug.LogError($"StartCoroutine: {GetType().Name} has no coroutine method '{methodName}'");
				return null;
			}
			object[] args = m.GetParameters().Length == 0 ? null : new[] { value };
			return Coroutines.start(this, (IEnumerator) m.Invoke(this, args), methodName);
		}
		public void StopCoroutine(IEnumerator routine) => Coroutines.stop(Coroutines.all.FirstOrDefault(c => c.owner == this && c.routine == routine));
		public void StopCoroutine(Coroutine routine) => Coroutines.stop(routine);
		public void StopCoroutine(string methodName) {
			foreach (Coroutine co in Coroutines.all.Where(c => c.owner == this && c.method_name == methodName).ToArray()) Coroutines.stop(co);
		}
		public void StopAllCoroutines() => Coroutines.stopAll(this);
	}

	public class ScriptableObject : Object {
		public static T CreateInstance<T>() where T : ScriptableObject {
			T so = (T) Activator.CreateInstance(typeof(T), true);
			Serialization.initSerializedFields(so);
			so.awake();
			return so;
		}
		internal void awake() {
			Engine.send(this, "Awake");
			Engine.send(this, "OnEnable");
		}
	}
}
