// Stand-in for the Input System package's devices, controls and users: the host's keyboard and
// mouse (InputEngine holds their state), no gamepad, one user per live PlayerInput.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.InputSystem.Controls;

namespace UnityEngine.InputSystem {
	public class InputDevice { }

	public class Keyboard : InputDevice {
		/// <summary>
		/// The same instance for the whole run and never null, unlike the package, where
		/// Keyboard.current is null while no keyboard is connected.
		/// </summary>
		public static Keyboard current { get; } = new Keyboard();
	}

	public class Mouse : InputDevice {
		/// <summary>
		/// Likewise fixed and never null, where the package gives null with no mouse.
		/// </summary>
		public static Mouse current { get; } = new Mouse();
		// Screen pixels, origin at the bottom left.
		public Vector2Control position { get; } = new Vector2Control(() => InputEngine.mouse_position);
		public ButtonControl leftButton { get; } = new ButtonControl("mouse0");
	}

	public class Gamepad : InputDevice {
		public static Gamepad current => null;
	}
}

namespace UnityEngine.InputSystem.Controls {
	public class AxisControl {
		private readonly Func<float> read;
		internal AxisControl(Func<float> read) {
			this.read = read;
		}
		public float ReadValue() => read();
	}

	public class Vector2Control {
		private readonly Func<Vector2> read;
		internal Vector2Control(Func<Vector2> read) {
			this.read = read;
			x = new AxisControl(() => read().x);
			y = new AxisControl(() => read().y);
		}
		public AxisControl x { get; }
		public AxisControl y { get; }
		public Vector2 ReadValue() => read();
	}

	public class ButtonControl {
		private readonly string key;
		internal ButtonControl(string key) {
			this.key = key;
		}
		public bool wasPressedThisFrame => InputEngine.pressedThisFrame(key);
	}
}

namespace UnityEngine.InputSystem.Users {
	public struct InputUser {
		private readonly InputDevice[] devices;
		internal InputUser(params InputDevice[] devices) {
			this.devices = devices;
		}

		public static IReadOnlyList<InputUser> all => InputEngine.players.Select(p => p.user).ToList();
		public IReadOnlyList<InputDevice> pairedDevices => devices ?? Array.Empty<InputDevice>();
	}
}
