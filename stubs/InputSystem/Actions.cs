// Stand-in for the Input System package's actions (InputActionAsset, InputActionMap, InputAction,
// CallbackContext and the setup calls that build them) over keyboard and mouse bindings; InputEngine
// evaluates the enabled maps once a frame.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.InputSystem {
	public enum InputActionType { Value, Button }

	// The maps' enabled state and the actions in progress live in the asset. Unity gives a PlayerInput
	// its own copy of an asset that another live PlayerInput already uses; PlayerInput does the same
	// here, so the one live PlayerInput of a shared asset uses that asset itself.
	public class InputActionAsset : ScriptableObject {
		[SerializeField] private List<InputActionMap> maps = new List<InputActionMap>();

		public IReadOnlyList<InputActionMap> actionMaps => maps;

		// A copy made by Instantiate gets its back references here.
		private void OnEnable() {
			foreach (InputActionMap map in maps) map.link(this);
		}

		public InputActionMap AddActionMap(string name) {
			InputActionMap map = new InputActionMap(name);
			maps.Add(map);
			map.link(this);
			return map;
		}

		public InputActionMap FindActionMap(string nameOrId, bool throwIfNotFound = false) {
			InputActionMap found = maps.FirstOrDefault(m => string.Equals(m.name, nameOrId, StringComparison.OrdinalIgnoreCase));
			if (found == null && throwIfNotFound) throw new ArgumentException($"No map named '{nameOrId}' in {this}", nameof(nameOrId));
			return found;
		}

		public void Disable() {
			foreach (InputActionMap map in maps) map.Disable();
		}
	}

	[Serializable]
	public sealed class InputActionMap {
		[SerializeField] private string map_name;
		[SerializeField] private List<InputAction> action_list = new List<InputAction>();
		private bool is_enabled;
		internal int enabled_step;

		public InputActionMap() { }
		public InputActionMap(string name) {
			map_name = name;
		}

		public string name => map_name;
		public InputActionAsset asset { get; private set; }
		public IReadOnlyList<InputAction> actions => action_list;
		public bool enabled => is_enabled;

		internal void link(InputActionAsset owner) {
			asset = owner;
			foreach (InputAction action in action_list) action.actionMap = this;
		}

		public InputAction AddAction(string name, InputActionType type) {
			InputAction action = new InputAction(name, type) { actionMap = this };
			action_list.Add(action);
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
			foreach (InputAction action in action_list.ToArray()) action.cancel();
		}

		// Nothing rebinds keys here, so there are no overrides to remove.
		public void RemoveAllBindingOverrides() { }

		internal void update() {
			foreach (InputAction action in action_list.ToArray()) {
				if (is_enabled) action.update();
			}
		}

		internal void forget() {
			is_enabled = false;
			foreach (InputAction action in action_list) action.forget();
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
			internal CallbackContext(InputAction action, bool performed, object value) {
				this.action = action;
				this.performed = performed;
				this.value = value;
			}

			public InputAction action { get; }
			public bool performed { get; }
			public TValue ReadValue<TValue>() where TValue : struct => read<TValue>(action, value);
		}

		[SerializeField] private string action_name;
		[SerializeField] private InputActionType action_type;
		[SerializeField] private string action_id = Guid.NewGuid().ToString();
		[SerializeField] private List<Binding> bindings = new List<Binding>();
		private bool in_progress;
		private object value; // the value last reported; null when not in progress

		public InputAction() { }
		internal InputAction(string name, InputActionType type) {
			action_name = name;
			action_type = type;
		}

		public string name => action_name;
		public Guid id => new Guid(action_id);
		public InputActionMap actionMap { get; internal set; }

		// Binding paths: "<Keyboard>/w", "<Keyboard>/space", "<Mouse>/leftButton", ...
		public void AddBinding(string path) => bindings.Add(new Binding { parts = { "" }, keys = { InputEngine.keyOf(path) } });

		// "2DVector" (parts Up, Down, Left, Right; diagonals normalized) or "1DAxis" (Negative, Positive).
		public CompositeSyntax AddCompositeBinding(string composite) {
			string kind = composite.ToLowerInvariant();
			if (kind != "2dvector" && kind != "1daxis") throw new ArgumentException($"Unknown composite '{composite}'");
			Binding binding = new Binding { composite = kind };
			bindings.Add(binding);
			return new CompositeSyntax(binding);
		}

		internal static TValue read<TValue>(InputAction action, object value) where TValue : struct {
			if (value == null) return default;
			if (value is TValue v) return v;
			throw new InvalidOperationException($"Cannot read value of type '{typeof(TValue).Name}' from action '{action.name}' (its value type is '{value.GetType().Name}')");
		}

		private static float magnitude(object v) => v is Vector2 v2 ? v2.magnitude : Math.Abs((float) v);

		// The binding actuated most wins, as in Unity's conflict resolution.
		private object evaluate(HashSet<string> down) {
			object best = bindings.Any(b => b.composite == "2dvector") ? Vector2.zero : (object) 0f;
			foreach (Binding binding in bindings) {
				object v = binding.read(down);
				if (magnitude(v) > magnitude(best)) best = v;
			}
			return best;
		}

		// A button triggers on a press of its key (not on a key already held when its map was
		// enabled); a value action calls back whenever its value changes, canceled at zero.
		internal void update() {
			object now = evaluate(InputEngine.down);
			bool button = action_type == InputActionType.Button;
			if (magnitude(now) < (button ? 0.5f : 1e-6f)) cancel();
			else if (button ? !in_progress && magnitude(evaluate(InputEngine.was_down)) < 0.5f : !now.Equals(value)) {
				bool starting = !in_progress;
				in_progress = true;
				value = now;
				if (starting) fire(false);
				if (in_progress) fire(true);
			}
		}

		internal void cancel() {
			if (!in_progress) return;
			forget();
			fire(false);
		}

		internal void forget() {
			in_progress = false;
			value = null;
		}

		// Started and canceled are not performed. The PlayerInputs that use its asset get it.
		private void fire(bool performed) {
			CallbackContext context = new CallbackContext(this, performed, value);
			InputActionAsset asset = actionMap?.asset;
			if (asset == null) return;
			foreach (PlayerInput player in InputEngine.players.ToArray()) {
				if (player.actions == asset) InputEngine.call(player.relay, context);
			}
		}
	}
}
