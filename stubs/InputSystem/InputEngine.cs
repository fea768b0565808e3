// Stand-in for the Input System package's update and for the host's keyboard, mouse and typing: once
// a frame (after FixedUpdate, before Update) the keys the host holds become the devices' state, and
// the enabled action maps turn it into action callbacks.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine.InputSystem;

namespace UnityEngine {
	internal static class InputEngine {
		private static readonly Regex key_names = new Regex(@"^([a-z0-9]|f([1-9]|1[0-2])|space|enter|escape|tab|backspace|(up|down|left|right)arrow|mouse0)$");
		internal static readonly HashSet<string> held = new HashSet<string>();
		// The keys down in this frame and in the last one.
		internal static HashSet<string> down = new HashSet<string>(), was_down = new HashSet<string>();
		internal static string typed = "";
		// The text typed since the last frame; IMGUI's TextField takes it (and may set it to "").
		internal static string typedThisFrame = "";
		internal static Vector2 mouse_position;
		internal static int step_count;
		internal static readonly List<InputActionMap> enabled_maps = new List<InputActionMap>();
		internal static readonly List<PlayerInput> players = new List<PlayerInput>();

		// A key's Input System name from itself or a binding path ("<Keyboard>/w", "<Mouse>/leftButton").
		internal static string keyOf(string nameOrPath) {
			string key = nameOrPath.ToLowerInvariant();
			if (key == "<mouse>/leftbutton") key = "mouse0";
			else if (key.StartsWith("<keyboard>/")) key = key.Substring("<keyboard>/".Length);
			if (!key_names.IsMatch(key)) throw new ArgumentException($"Unknown key or binding path '{nameOrPath}'");
			return key;
		}

		internal static bool pressedThisFrame(string key) => down.Contains(key) && !was_down.Contains(key);

		// A map enabled during this step (by a callback) is evaluated from the next one.
		internal static void step() {
			step_count++;
			was_down = down;
			down = new HashSet<string>(held);
			typedThisFrame = typed;
			typed = "";
			foreach (InputActionMap map in enabled_maps.ToArray()) {
				if (map.enabled && map.enabled_step < step_count) map.update();
			}
		}

		// Callbacks are called one by one; an exception is logged and the others still run.
		internal static void call(Action<InputAction.CallbackContext> callbacks, InputAction.CallbackContext context) {
			if (callbacks == null) return;
			foreach (Action<InputAction.CallbackContext> callback in callbacks.GetInvocationList()) {
				try {
					callback(context);
				}
				catch (Exception e) {
					Debug.LogException(e);
				}
			}
		}

		internal static void reset() {
			foreach (InputActionMap map in enabled_maps) map.forget();
			enabled_maps.Clear();
			players.Clear();
			held.Clear();
			down = new HashSet<string>();
			was_down = new HashSet<string>();
			typed = typedThisFrame = "";
			mouse_position = Vector2.zero;
			step_count = 0;
		}
	}

	// Not Unity API: the host's keyboard, mouse and typing. Keys go by their Input System names
	// (w, a, s, d, e, i, q, space, enter, f1, escape, ...; mouse0 is the left mouse button) and take
	// effect at the next frame's input step.
	public static partial class EngineHost {
		public static void pressKey(string key) => InputEngine.held.Add(InputEngine.keyOf(key));
		public static void releaseKey(string key) => InputEngine.held.Remove(InputEngine.keyOf(key));
		public static void typeText(string text) => InputEngine.typed += text;
		public static void setMousePosition(float x, float y) => InputEngine.mouse_position = new Vector2(x, y);
	}
}
