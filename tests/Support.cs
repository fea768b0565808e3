using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using UnityEngine;

namespace Tests {
	// Runs the example program as a user starts it: a separate process fed a script.
	public static class ExampleRun {
		// The level's opening scripted sequence, played through: after it the player stands at the
		// opening point, about (2, 0), with PlayerControls enabled.
		public const string OPENING = "wait 30; press space; press space; press space; wait 60";

		public static string run(string script, string scene = null) {
			var info = new ProcessStartInfo("dotnet") {
				RedirectStandardInput = true,
				RedirectStandardOutput = true,
				RedirectStandardError = true,
				UseShellExecute = false,
			};
			info.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Example.dll"));
			if (scene != null) info.ArgumentList.Add(scene);
			using Process process = Process.Start(info);
			var error = process.StandardError.ReadToEndAsync();
			process.StandardInput.Write(script.Replace("; ", "\n") + "\nquit\n");
			process.StandardInput.Close();
			string output = process.StandardOutput.ReadToEnd();
			process.WaitForExit();
			return output + error.Result;
		}

		// The block that `show NAME` printed for the first object named exactly NAME, after `from`.
		public static string objectBlock(string output, string name, int from = 0) {
			int start = output.IndexOf("\n" + name + " (", from, StringComparison.Ordinal);
			if (start < 0) return "";
			int end = start + 1;
			while (true) {
				int next = output.IndexOf('\n', end);
				if (next < 0 || next + 1 >= output.Length || !output.Substring(next + 1).StartsWith("    ")) return output.Substring(start + 1, (next < 0 ? output.Length : next) - start - 1);
				end = next + 1;
			}
		}
	}

	// In-process play: a fresh stand-in engine, and the game's statics that outlive it cleared.
	public static class Play {
		public static void fresh() {
			EngineHost.reset();
			foreach (Type type in typeof(framework.gameframework.GamePlayStatics).Assembly.GetTypes()) {
				for (Type t = type; t != null && !type.IsGenericTypeDefinition; t = t.BaseType) {
					if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(framework.utilities.InstanceHandle<>)) {
						t.GetField("instance_handle", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
					}
				}
			}
			typeof(framework.gameframework.GamePlayStatics).GetField("coroutine_controller", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
			foreach (FieldInfo flag in typeof(framework.core.ApplicationStatus).GetFields(BindingFlags.Static | BindingFlags.NonPublic)) {
				if (flag.FieldType == typeof(bool)) flag.SetValue(null, false);
			}
		}
	}
}
