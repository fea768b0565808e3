// Stand-in for the Input System package's PlayerInput component with the "Invoke Unity Events"
// behaviour: serialized per-action events, and the controls-changed and device events.
using System;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.InputSystem.Users;

namespace UnityEngine.InputSystem {
	public class PlayerInput : MonoBehaviour {
		[Serializable]
		public class ActionEvent : UnityEvent<InputAction.CallbackContext> {
			[SerializeField] internal string action_id;

			public ActionEvent() { }
			public ActionEvent(InputAction action) {
				action_id = action.id.ToString();
			}
		}

		[Serializable] public class ControlsChangedEvent : UnityEvent<PlayerInput> { }
		[Serializable] public class DeviceLostEvent : UnityEvent<PlayerInput> { }
		[Serializable] public class DeviceRegainedEvent : UnityEvent<PlayerInput> { }

		[SerializeField] private InputActionAsset action_asset;
		[SerializeField] private string default_scheme;
		[SerializeField] private string default_map;
		[SerializeField] private ActionEvent[] action_events = new ActionEvent[0];
		[SerializeField] private ControlsChangedEvent controls_changed = new ControlsChangedEvent();
		/// <summary>
		/// Nothing in this stub raises device_lost or device_regained; the package invokes them
		/// when a paired device is lost or comes back.
		/// </summary>
		[SerializeField] private DeviceLostEvent device_lost = new DeviceLostEvent();
		[SerializeField] private DeviceRegainedEvent device_regained = new DeviceRegainedEvent();
		private InputActionMap current_map;
		private string current_scheme;

		private bool live => InputEngine.players.Contains(this);

		public InputActionAsset actions {
			get => action_asset;
			set {
				bool was_live = live;
				if (was_live) OnDisable();
				action_asset = value;
				current_map = null;
				if (was_live) OnEnable();
			}
		}
		public string defaultActionMap { set => default_map = value; }
		public string defaultControlScheme { set => default_scheme = value; }
		public string currentControlScheme => current_scheme;
		public ActionEvent[] actionEvents { set => action_events = value ?? new ActionEvent[0]; }
		public ControlsChangedEvent controlsChangedEvent => controls_changed;
		public DeviceLostEvent deviceLostEvent => device_lost;
		public DeviceRegainedEvent deviceRegainedEvent => device_regained;
		// While enabled it has a user paired with the keyboard and the mouse.
		public InputUser user => live ? new InputUser(Keyboard.current, Mouse.current) : default;

		// Disables the old map (its actions in progress are canceled) and enables the new one.
		public InputActionMap currentActionMap {
			get => current_map;
			set {
				InputActionMap old = current_map;
				current_map = null;
				old?.Disable();
				current_map = value;
				value?.Enable();
			}
		}

		public void ActivateInput() {
			if (current_map != null || action_asset == null || string.IsNullOrEmpty(default_map)) {
				current_map?.Enable();
				return;
			}
			currentActionMap = action_asset.FindActionMap(default_map);
			if (current_map == null) Debug.LogError($"PlayerInput: no map named '{default_map}' in {action_asset}");
		}

		public void DeactivateInput() => current_map?.Disable();

		/// <summary>
		/// The devices argument is ignored and the result is always true, unlike the package, which
		/// pairs the given devices with the user and returns false when the switch fails.
		/// </summary>
		public bool SwitchCurrentControlScheme(string controlScheme, params InputDevice[] devices) {
			if (controlScheme == current_scheme) return true;
			current_scheme = controlScheme;
			controls_changed.Invoke(this);
			return true;
		}

		private void OnEnable() {
			if (live) return;
			if (action_asset != null && InputEngine.players.Any(p => p.action_asset == action_asset)) action_asset = Instantiate(action_asset);
			InputEngine.players.Add(this);
			current_scheme = default_scheme;
			ActivateInput();
		}

		private void OnDisable() {
			if (!live) return;
			DeactivateInput();
			InputEngine.players.Remove(this);
		}

		internal void relay(InputAction.CallbackContext context) {
			string id = context.action.id.ToString();
			foreach (ActionEvent actionEvent in action_events.ToArray()) {
				if (actionEvent.action_id == id) actionEvent.Invoke(context);
			}
		}
	}
}
