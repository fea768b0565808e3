// Stand-in for Unity's UnityEngine.Events (core module): UnityEvent<T0> with runtime
// listeners and serialized (persistent) calls of a target Object's method, which Instantiate copies
// and points at the copy like any other reference.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine.Events {
	public delegate void UnityAction<T0>(T0 arg0);

	[Serializable]
	internal sealed class PersistentCall {
		[SerializeField] internal Object target;
		[SerializeField] internal string method_name;
	}

	[Serializable]
	public abstract class UnityEventBase {
		[SerializeField] private List<PersistentCall> persistent_calls = new List<PersistentCall>();
		// Runtime listeners are not serialized: a copy starts without them, as in Unity.
		private protected readonly List<Delegate> listeners = new List<Delegate>();
		private protected abstract Type[] argumentTypes { get; }

		// The target's method taking the event's argument, else one without parameters (Unity's
		// EventDefined and Void modes), private ones and base classes' included.
		private MethodInfo find(Type type, string methodName) {
			foreach (Type[] parameters in new[] { argumentTypes, Type.EmptyTypes }) {
				for (Type t = type; t != null; t = t.BaseType) {
					MethodInfo m = t.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, parameters, null);
					if (m != null) return m;
				}
			}
			return null;
		}

		internal void addPersistent(Object target, string methodName) {
			if (target == null || find(target.GetType(), methodName) == null) throw new ArgumentException($"{target} has no method {methodName} taking the event's argument or nothing");
			persistent_calls.Add(new PersistentCall { target = target, method_name = methodName });
		}

		// Persistent calls first, then runtime ones; a listener's exception goes to the invoker.
		private protected void invokePersistent(object[] args) {
			foreach (PersistentCall call in persistent_calls.ToArray()) {
				if (!call.target) continue;
				MethodInfo m = find(call.target.GetType(), call.method_name);
				try {
					m?.Invoke(call.target, m.GetParameters().Length == 0 ? null : args);
				}
				catch (TargetInvocationException e) {
					ExceptionDispatchInfo.Capture(e.InnerException ?? e).Throw();
				}
			}
		}
	}

	[Serializable]
	public class UnityEvent<T0> : UnityEventBase {
		private protected override Type[] argumentTypes => new[] { typeof(T0) };
		public void AddListener(UnityAction<T0> call) => listeners.Add(call);
		public void Invoke(T0 arg0) {
			invokePersistent(new object[] { arg0 });
			foreach (UnityAction<T0> call in listeners.ToArray()) call(arg0);
		}
	}
}

namespace UnityEngine {
	public static partial class EngineHost {
		// What the inspector's "+" on an event does in the editor: a persistent call of the target's
		// method (taking the event's argument, or nothing); it is saved with the object.
		public static void addPersistentListener(Events.UnityEventBase unityEvent, Object target, string methodName) => unityEvent.addPersistent(target, methodName);
	}
}
