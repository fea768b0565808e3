// Stand-in for Unity's IMGUI (UnityEngine.GUI): nothing is drawn; the last OnGUI pass is kept as text lines for the host.
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine {
	public static class GUI {
		internal static readonly List<string> lines = new List<string>();
		private static readonly Stack<Vector2> offsets = new Stack<Vector2>();
		public static Color backgroundColor { get; set; }

		internal static void beginPass() {
			lines.Clear();
			offsets.Clear();
		}
		internal static void reset() => beginPass();

		// A control's line in screen coordinates (inside scroll views, moved by their offset).
		private static void draw(string kind, Rect r, string text) {
			Vector2 o = offsets.Count > 0 ? offsets.Peek() : Vector2.zero;
			string n(float v) => v.ToString(CultureInfo.InvariantCulture);
			lines.Add($"{kind} ({n(r.x + o.x)}, {n(r.y + o.y)}, {n(r.width)}, {n(r.height)})" + (string.IsNullOrEmpty(text) ? "" : " " + text));
		}

		public static void Box(Rect position, string text) => draw("Box", position, text);
		public static void Label(Rect position, string text) => draw("Label", position, text);

		// The given text plus what was typed since the last frame (backspace deletes, line breaks are dropped).
		public static string TextField(Rect position, string text) {
			var result = new System.Text.StringBuilder(text ?? "");
			foreach (char c in InputEngine.typedThisFrame ?? "") {
				if (c == '\b') { if (result.Length > 0) result.Length--; }
				else if (c != '\n' && c != '\r') result.Append(c);
			}
			draw("TextField", position, result.ToString());
			return result.ToString();
		}

		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect) {
			Vector2 o = offsets.Count > 0 ? offsets.Peek() : Vector2.zero;
			offsets.Push(o + position.position - scrollPosition);
			return scrollPosition;
		}
		public static void EndScrollView() {
			if (offsets.Count > 0) offsets.Pop();
		}
	}

	public static partial class EngineHost {
		// What the last OnGUI pass drew, e.g. `Box (0, 0, 1920, 30)`, `TextField (10, 5, 1900, 20) help`.
		public static IReadOnlyList<string> guiLines => GUI.lines;
	}
}
