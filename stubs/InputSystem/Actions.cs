// Stand-in for the Input System package's actions (InputActionAsset, InputActionMap, InputAction,
// CallbackContext and the setup calls that build them) over keyboard and mouse bindings; InputEngine
// evaluates the enabled maps once a frame.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.InputSystem {
	public enum InputActionType { Value, Button, PassThrough }
	public enum InputActionPhase { Disabled, Waiting, Started, Performed, Canceled }

	// The maps' enabled state and the actions in progress live in the asset. Unity gives a PlayerInput
	// its own copy of an asset that another live PlayerInput already uses; PlayerInput does the same
	// here, so the one live PlayerInput of a shared asset uses that asset itself.
	public class InputActionAsset : ScriptableObject {
		[SerializeField] private List<InputActionMap> m_ActionMaps = new List<InputActionMap>();

		public IReadOnlyList<InputActionMap> actionMaps => m_ActionMaps;

		// A copy made by Instantiate gets its back references here.
		private void OnEnable() {
			foreach (InputActionMap map in m_ActionMaps) map.link(this);
		}

		public InputActionMap AddActionMap(string name) {
			InputActionMap map = new InputActionMap(name);
			m_ActionMaps.Add(map);
			map.link(this);
			return map;
		}

		public InputActionMap FindActionMap(string nameOrId, bool throwIfNotFound = false) {
			InputActionMap found = m_ActionMaps.FirstOrDefault(m => string.Equals(m.name, nameOrId, StringComparison.OrdinalIgnoreCase));
			if (found == null && throwIfNotFound) throw new ArgumentException($"Cannot find action map '{nameOrId}' in '{this}'", nameof(nameOrId));
			return found;
		}

		public void Disable() {
			foreach (InputActionMap map in m_ActionMaps) map.Disable();
		}
	}

	[Serializable]
	public sealed class InputActionMap {
		[SerializeField] private string m_Name;
		[SerializeField] private List<InputAction> m_Actions = new List<InputAction>();
		private bool is_enabled;
		internal int enabled_step;

		public InputActionMap() { }
		public InputActionMap(string name) {
			m_Name = name;
		}

		public string name => m_Name;
		public InputActionAsset asset { get; private set; }
		public IReadOnlyList<InputAction> actions => m_Actions;
		public bool enabled => is_enabled;
		public override string ToString() => asset != null ? $"{asset.name}:{m_Name}" : m_Name;

		internal void link(InputActionAsset owner) {
			asset = owner;
			foreach (InputAction action in m_Actions) action.actionMap = this;
		}

		public InputAction AddAction(string name, InputActionType type = InputActionType.Value, string binding = null) {
			InputAction action = new InputAction(name, type) { actionMap = this };
			m_Actions.Add(action);
			if (binding != null) action.AddBinding(binding);
			return action;
		}

		public void Enable() {
			if (is_enabled) return;
			is_enabled = true;
			enabled_step = InputEngine.step_count;
			InputEngine.enabled_maps.Add(this);
		}

		// Actions in progress are canceled (a held move stops).
		public void Disable() {
			if (!is_enabled) return;
			is_enabled = false;
			InputEngine.enabled_maps.Remove(this);
			foreach (InputAction action in m_Actions.ToArray()) action.cancel();
		}

		// Nothing rebinds keys here, so there are no overrides to remove.
		public void RemoveAllBindingOverrides() { }

		internal void update() {
			foreach (InputAction action in m_Actions.ToArray()) {
				if (is_enabled) action.update();
			}
		}

		internal void forget() {
			is_enabled = false;
			foreach (InputAction action in m_Actions) action.forget();
		}
	}

	[Serializable]
	public sealed class InputAction {
		// A binding: one key, or a composite ("2dvector", "1daxis") of keys by part name.
		[Serializable]
		internal sealed class Binding {
			public string composite;
			public List<string> parts = new List<string>(), keys = new List<string>();

			internal object read(HashSet<string> down) {
				float key(string part) => parts.Where((p, i) => p == part && down.Contains(keys[i])).Any() ? 1f : 0f;
				switch (composite) {
					case "2dvector": return new Vector2(key("right") - key("left"), key("up") - key("down")).normalized;
					case "1daxis": return key("positive") - key("negative");
					default: return key("");
				}
			}
		}

		public struct CompositeSyntax {
			private readonly Binding binding;
			internal CompositeSyntax(Binding binding) {
				this.binding = binding;
			}

			public CompositeSyntax With(string name, string binding) {
				string part = name.ToLowerInvariant();
				string[] valid = this.binding.composite == "2dvector" ? new[] { "up", "down", "left", "right" } : new[] { "negative", "positive" };
				if (!valid.Contains(part)) throw new ArgumentException($"'{name}' is not a part of a {this.binding.composite} composite");
				this.binding.parts.Add(part);
				this.binding.keys.Add(InputEngine.keyOf(binding));
				return this;
			}
		}

		public struct CallbackContext {
			private readonly object value;
			internal CallbackContext(InputAction action, InputActionPhase phase, object value) {
				this.action = action;
				this.phase = phase;
				this.value = value;
			}

			public InputAction action { get; }
			public InputActionPhase phase { get; }
			public bool performed => phase == InputActionPhase.Performed;
			public TValue ReadValue<TValue>() where TValue : struct => read<TValue>(action, value);
		}

		[SerializeField] private string m_Name;
		[SerializeField] private InputActionType m_Type;
		[SerializeField] private string m_Id = Guid.NewGuid().ToString();
		[SerializeField] private List<Binding> m_Bindings = new List<Binding>();
		private bool in_progress;
		private object value; // the value last reported; null when not in progress

		public InputAction() { }
		internal InputAction(string name, InputActionType type) {
			m_Name = name;
			m_Type = type;
		}

		public string name => m_Name;
		public Guid id => new Guid(m_Id);
		public InputActionMap actionMap { get; internal set; }
		public event Action<CallbackContext> started, performed, canceled;
		public override string ToString() => $"{actionMap?.name}/{m_Name}";

		// Binding paths: "<Keyboard>/w", "<Keyboard>/space", "<Mouse>/leftButton", ...
		public void AddBinding(string path) => m_Bindings.Add(new Binding { parts = { "" }, keys = { InputEngine.keyOf(path) } });

		// "2DVector" (parts Up, Down, Left, Right; diagonals normalized) or "1DAxis" (Negative, Positive).
		public CompositeSyntax AddCompositeBinding(string composite) {
			string kind = composite.ToLowerInvariant();
			kind = kind == "dpad" ? "2dvector" : kind == "axis" ? "1daxis" : kind;
			if (kind != "2dvector" && kind != "1daxis") throw new ArgumentException($"Unknown composite '{composite}'");
			Binding binding = new Binding { composite = kind };
			m_Bindings.Add(binding);
			return new CompositeSyntax(binding);
		}

		internal static TValue read<TValue>(InputAction action, object value) where TValue : struct {
			if (value == null) return default;
			if (value is TValue v) return v;
			throw new InvalidOperationException($"Cannot read value of type '{typeof(TValue).Name}' from action '{action}' (its value type is '{value.GetType().Name}')");
		}

		private static float magnitude(object v) => v is Vector2 v2 ? v2.magnitude : Math.Abs((float) v);

		// The binding actuated most wins, as in Unity's conflict resolution.
		private object evaluate(HashSet<string> down) {
			object best = m_Bindings.Any(b => b.composite == "2dvector") ? Vector2.zero : (object) 0f;
			foreach (Binding binding in m_Bindings) {
				object v = binding.read(down);
				if (magnitude(v) > magnitude(best)) best = v;
			}
			return best;
		}

		// A button triggers on a press of its key (not on a key already held when its map was
		// enabled); a value action calls back whenever its value changes, canceled at zero.
		internal void update() {
			object now = evaluate(InputEngine.down);
			bool button = m_Type == InputActionType.Button;
			if (magnitude(now) < (button ? 0.5f : 1e-6f)) cancel();
			else if (button ? !in_progress && magnitude(evaluate(InputEngine.was_down)) < 0.5f : !now.Equals(value)) {
				bool starting = !in_progress;
				in_progress = true;
				value = now;
				if (starting) fire(InputActionPhase.Started);
				if (in_progress) fire(InputActionPhase.Performed);
			}
		}

		internal void cancel() {
			if (!in_progress) return;
			forget();
			fire(InputActionPhase.Canceled);
		}

		internal void forget() {
			in_progress = false;
			value = null;
		}

		// The action's own callbacks, then the PlayerInputs that use its asset.
		private void fire(InputActionPhase phase) {
			CallbackContext context = new CallbackContext(this, phase, value);
			InputEngine.call(phase == InputActionPhase.Started ? started : phase == InputActionPhase.Performed ? performed : canceled, context);
			InputActionAsset asset = actionMap?.asset;
			if (asset == null) return;
			foreach (PlayerInput player in InputEngine.players.ToArray()) {
				if (player.actions == asset) InputEngine.call(player.relay, context);
			}
		}
	}
}
