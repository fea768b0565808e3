// Stand-in for Unity's legacy input manager (UnityEngine.Input and KeyCode, InputLegacyModule) over
// the same key state as the Input System stand-in.
namespace UnityEngine {
	public enum KeyCode { Space = 32 }

	public static class Input {
		public static bool GetKeyDown(KeyCode key) => InputEngine.pressedThisFrame(key.ToString().ToLowerInvariant());
	}
}
