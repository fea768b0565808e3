// The engine's part: builds the project's scenes, prefabs and assets in code (Project.cs), starts
// play as the editor does, runs the frames and feeds keys and mouse from the script on standard
// input. Everything the game does is done by src/.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

namespace Example {
	public static class Program {
		public static int Main(string[] args) {
			CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
			CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
			string scene = args.Length > 0 ? args[0] : "Boot";
			Project.setup();
			EngineHost.play(scene);
			string line;
			while (!EngineHost.quitRequested && (line = Console.ReadLine()) != null) {
				line = line.Trim();
				if (line.Length == 0 || line.StartsWith("#")) continue;
				Console.WriteLine($"> {line}");
				if (!run(line)) break;
			}
			if (!EngineHost.quitRequested) Application.Quit();
			return 0;
		}

		private static bool run(string line) {
			string[] words = line.Split(' ', 2);
			string rest = words.Length > 1 ? words[1] : "";
			string[] parts = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			switch (words[0]) {
				case "wait":
					EngineHost.frames(int.Parse(rest));
					return true;
				case "press":
					EngineHost.pressKey(rest);
					EngineHost.frame();
					EngineHost.releaseKey(rest);
					EngineHost.frame();
					return true;
				case "hold":
					EngineHost.pressKey(parts[0]);
					EngineHost.frames(int.Parse(parts[1]));
					EngineHost.releaseKey(parts[0]);
					EngineHost.frame();
					return true;
				case "type":
					EngineHost.typeText(rest);
					EngineHost.frame();
					return true;
				case "submit":
					EngineHost.submit(rest);
					EngineHost.frame();
					return true;
				case "mouse":
					EngineHost.setMousePosition(float.Parse(parts[0]), float.Parse(parts[1]));
					EngineHost.frame();
					return true;
				case "show":
					Console.Write(show(rest));
					return true;
				case "quit":
					return false;
				default:
					Console.WriteLine($"unknown command: {words[0]}");
					return true;
			}
		}

		// What the screen and the inspector would show of each active object.
		public static string show(string filter) {
			StringBuilder text = new StringBuilder();
			foreach (GameObject go in Engine.liveObjects()) {
				if (!go.activeInHierarchy || (filter.Length > 0 && !go.name.Contains(filter))) continue;
				Vector3 p = go.transform.position;
				text.AppendLine($"{go.name} ({p.x:0.00}, {p.y:0.00}) [{go.scene.name}]");
				foreach (Component c in go.GetComponents<Component>()) {
					if (c is Transform) continue;
					text.AppendLine("    " + describe(c));
				}
			}
			foreach (string drawn in EngineHost.guiLines) text.AppendLine("gui: " + drawn);
			return text.ToString();
		}

		private static string describe(Component c) {
			StringBuilder text = new StringBuilder(c.GetType().Name);
			if (c is Behaviour b && !b.enabled) text.Append(" (disabled)");
			switch (c) {
				case Animator animator:
					foreach (var p in animator.parameters) if (animator.GetBool(p.name)) text.Append($" {p.name}");
					break;
				case SpriteRenderer renderer:
					text.Append($" sprite={renderer.sprite?.name}");
					break;
				case UnityEngine.UI.Image image:
					text.Append($" sprite={image.sprite?.name}");
					break;
				case TMPro.TMP_Text tmp:
					text.Append($" \"{tmp.text}\"");
					break;
				case TMPro.TMP_InputField field:
					text.Append($" \"{field.text}\"");
					break;
				case UnityEngine.Experimental.Rendering.Universal.Light2D light:
					text.Append($" intensity={light.intensity:0.##}");
					break;
				case Collider2D collider:
					text.Append($"{(collider.isTrigger ? " trigger" : "")} bounds={collider.bounds.min.x:0.##},{collider.bounds.min.y:0.##}..{collider.bounds.max.x:0.##},{collider.bounds.max.y:0.##}");
					break;
				case CanvasGroup group:
					text.Append($" alpha={group.alpha:0.##}");
					break;
			}
			if (c.GetType().Assembly != typeof(Program).Assembly && c.GetType().Assembly != typeof(UnityEngine.Object).Assembly) {
				foreach (PropertyInfo prop in c.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public)) {
					Type t = prop.PropertyType;
					if (prop.GetIndexParameters().Length > 0 || prop.DeclaringType.Assembly == typeof(UnityEngine.Object).Assembly) continue;
					if (!(t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(Vector2) || t == typeof(Vector3))) continue;
					try {
						object value = prop.GetValue(c);
						text.Append($" {prop.Name}={(value is float f ? f.ToString("0.##") : value)}");
					}
					catch (Exception) { }
				}
			}
			return text.ToString();
		}
	}
}
