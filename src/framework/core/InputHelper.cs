/*
 * Reports whether the current gamepad or keyboard is paired to any input user, checking users and
 * their devices in order and returning the first match, or NONE when there are no users or no
 * match.
 */
using System;
using UnityEngine.InputSystem;
using UnityEngine.InputSystem.Users;

namespace framework.core {
	public static class InputHelper {
		public static InputDeviceType findDeviceType() {
			if (InputUser.all.Count <= 0) {
				return InputDeviceType.NONE;
			}

			foreach (InputUser user in InputUser.all) {
				if (user.pairedDevices.Count > 0) {
					foreach (InputDevice device in user.pairedDevices) {
						if (device == Gamepad.current) {
							return InputDeviceType.GAMEPAD;
						}

						if (device == Keyboard.current) {
							return InputDeviceType.KEYBOARD;
						}
					}
				}
			}

			return InputDeviceType.NONE;
		}
	}
}
