// Stand-in for Unity's legacy input manager (UnityEngine.Input and KeyCode, InputLegacyModule) in a
// player whose active input handling is the Input System package only (the project reads its input
// through PlayerInput and the Input System devices): as there, every read of Input throws.
using System;

namespace UnityEngine {
	public enum KeyCode { Space }

	public static class Input {
		public static bool GetKeyDown(KeyCode key) => throw new InvalidOperationException("The legacy Input class is off: this project reads input through the Input System package only.");
	}
}
