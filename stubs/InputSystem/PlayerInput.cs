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
			[SerializeField] private string m_ActionId;
			[SerializeField] private string m_ActionName;

			public ActionEvent() { }
			public ActionEvent(InputAction action) {
				m_ActionId = action.id.ToString();
				m_ActionName = action.ToString();
			}

			public string actionId => m_ActionId;
		}

		[Serializable] public class ControlsChangedEvent : UnityEvent<PlayerInput> { }
		[Serializable] public class DeviceLostEvent : UnityEvent<PlayerInput> { }
		[Serializable] public class DeviceRegainedEvent : UnityEvent<PlayerInput> { }

		[SerializeField] private InputActionAsset m_Actions;
		[SerializeField] private string m_DefaultControlScheme;
		[SerializeField] private string m_DefaultActionMap;
		[SerializeField] private ActionEvent[] m_ActionEvents = new ActionEvent[0];
		[SerializeField] private ControlsChangedEvent m_ControlsChangedEvent = new ControlsChangedEvent();
		[SerializeField] private DeviceLostEvent m_DeviceLostEvent = new DeviceLostEvent();
		[SerializeField] private DeviceRegainedEvent m_DeviceRegainedEvent = new DeviceRegainedEvent();
		private InputActionMap m_CurrentActionMap;
		private string m_CurrentControlScheme;

		private bool live => InputEngine.players.Contains(this);

		public InputActionAsset actions {
			get => m_Actions;
			set {
				bool was_live = live;
				if (was_live) OnDisable();
				m_Actions = value;
				m_CurrentActionMap = null;
				if (was_live) OnEnable();
			}
		}
		public string defaultActionMap { get => m_DefaultActionMap; set => m_DefaultActionMap = value; }
		public string defaultControlScheme { get => m_DefaultControlScheme; set => m_DefaultControlScheme = value; }
		public string currentControlScheme => m_CurrentControlScheme;
		public ActionEvent[] actionEvents { get => m_ActionEvents; set => m_ActionEvents = value ?? new ActionEvent[0]; }
		public ControlsChangedEvent controlsChangedEvent => m_ControlsChangedEvent;
		public DeviceLostEvent deviceLostEvent => m_DeviceLostEvent;
		public DeviceRegainedEvent deviceRegainedEvent => m_DeviceRegainedEvent;
		// While enabled it has a user paired with the keyboard and the mouse.
		public InputUser user => live ? new InputUser(Keyboard.current, Mouse.current) : default;

		// Disables the old map (its actions in progress are canceled) and enables the new one.
		public InputActionMap currentActionMap {
			get => m_CurrentActionMap;
			set {
				InputActionMap old = m_CurrentActionMap;
				m_CurrentActionMap = null;
				old?.Disable();
				m_CurrentActionMap = value;
				value?.Enable();
			}
		}

		public void ActivateInput() {
			if (m_CurrentActionMap != null || m_Actions == null || string.IsNullOrEmpty(m_DefaultActionMap)) {
				m_CurrentActionMap?.Enable();
				return;
			}
			currentActionMap = m_Actions.FindActionMap(m_DefaultActionMap);
			if (m_CurrentActionMap == null) Debug.LogError($"Cannot find action map '{m_DefaultActionMap}' in actions '{m_Actions}'");
		}

		public void DeactivateInput() => m_CurrentActionMap?.Disable();

		public bool SwitchCurrentControlScheme(string controlScheme, params InputDevice[] devices) {
			if (controlScheme == m_CurrentControlScheme) return true;
			m_CurrentControlScheme = controlScheme;
			m_ControlsChangedEvent.Invoke(this);
			return true;
		}

		private void OnEnable() {
			if (live) return;
			if (m_Actions != null && InputEngine.players.Any(p => p.m_Actions == m_Actions)) m_Actions = Instantiate(m_Actions);
			InputEngine.players.Add(this);
			m_CurrentControlScheme = m_DefaultControlScheme;
			ActivateInput();
		}

		private void OnDisable() {
			if (!live) return;
			DeactivateInput();
			InputEngine.players.Remove(this);
		}

		internal void relay(InputAction.CallbackContext context) {
			string id = context.action.id.ToString();
			foreach (ActionEvent actionEvent in m_ActionEvents.ToArray()) {
				if (actionEvent.actionId == id) actionEvent.Invoke(context);
			}
		}
	}
}
