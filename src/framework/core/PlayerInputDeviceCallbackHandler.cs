/*
 * Responds to PlayerInput notifications, using the PlayerInput that Start fetches from the same
 * object, so Start must run before any callback. When the control scheme actually differs from the
 * recorded one, it records the new scheme and clears binding overrides on the current action map.
 * A regained device only starts a short wait.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.InputSystem;

namespace framework.core {
	public class PlayerInputDeviceCallbackHandler : MonoBehaviour {
		private PlayerInput player_input;
		private string current_control_scheme;
		public PlayerInput PlayerInput => player_input;
		
		private void Start() {
			player_input = GetComponent<PlayerInput>();
			current_control_scheme = player_input.currentControlScheme;
		}

		public void OnControlsChanged() {
			if (player_input.currentControlScheme != current_control_scheme) {
				Debug.Log($"Controls changed! Active controls => {player_input.currentControlScheme}");
				current_control_scheme = player_input.currentControlScheme;
				player_input.currentActionMap.RemoveAllBindingOverrides();
			}
		}

		public void OnDeviceLost() {
		}

		public void OnDeviceRegained() {
			StartCoroutine(waitForDeviceToBeRegained());
		}

		private IEnumerator waitForDeviceToBeRegained() {
			yield return new WaitForSeconds(0.1f);
		}
	}
}
