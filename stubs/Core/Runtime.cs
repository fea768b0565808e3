// Stand-in for Unity's Time, Debug, Application and Resources (core module).
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public static class Time {
		public const float STEP = 0.02f;
		private static int frame_count;
		public static float timeScale { get; set; } = 1f;
		public static float deltaTime => STEP * timeScale;
		public static float unscaledDeltaTime => STEP;
		public static float fixedDeltaTime { get; set; } = STEP;
		public static float time { get; private set; }
		public static float unscaledTime { get; private set; }
		public static int frameCount => frame_count;
		internal static void advance() {
			time += deltaTime;
			unscaledTime += STEP;
			frame_count++;
		}
		internal static void reset() {
			time = unscaledTime = 0f;
			frame_count = 0;
			timeScale = 1f;
			fixedDeltaTime = STEP;
		}
	}

	public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

	public static class Debug {
		private static void write(LogType type, string text) {
			string prefix = type == LogType.Log ? "" : type == LogType.Warning ? "warning: " : "error: ";
			Console.Out.WriteLine(prefix + text);
			Console.Out.Flush();
			Application.log(text, type);
		}
		public static void Log(object message) => write(LogType.Log, message?.ToString() ?? "Null");
		public static void LogWarning(object message) => write(LogType.Warning, message?.ToString() ?? "Null");
		public static void LogWarning(object message, Object context) => LogWarning(message);
		public static void LogError(object message) => write(LogType.Error, message?.ToString() ?? "Null");
		public static void LogException(Exception exception) => write(LogType.Exception, $"{exception.GetType().FullName}: {exception.Message}\n{exception.StackTrace}");
	}

	public static class Application {
		public delegate void LogCallback(string condition, string stackTrace, LogType type);
		public static event LogCallback logMessageReceived;
		public static event Func<bool> wantsToQuit;
		public static event Action quitting;
		public static event Action unloading;
		public static event Action lowMemory;
		public static event Action<bool> focusChanged;
		public static event Action<string> deepLinkActivated;
		public static event Action onBeforeRender;
		public static bool isPlaying => Engine.playing;

		public static void Quit() => Quit(0);
		public static void Quit(int exitCode) {
			if (Engine.quit_requested) return;
			if (wantsToQuit != null) {
				foreach (Func<bool> ask in wantsToQuit.GetInvocationList()) {
					if (!ask()) return;
				}
			}
			Engine.quit_requested = true;
			quitting?.Invoke();
			foreach (Component c in Engine.behaviours.ToArray()) Engine.send(c, "OnApplicationQuit");
			unloading?.Invoke();
		}

		internal static void log(string text, LogType type) => logMessageReceived?.Invoke(text, "", type);
		internal static void beforeRender() => onBeforeRender?.Invoke();
		internal static void reset() {
			logMessageReceived = null;
			wantsToQuit = null;
			quitting = unloading = lowMemory = onBeforeRender = null;
			focusChanged = null;
			deepLinkActivated = null;
		}
	}

	public static class Resources {
		public static T Load<T>(string path) where T : Object => Load(path) as T;
		public static Object Load(string path) => Engine.resources.TryGetValue(path.Replace('\\', '/'), out Object asset) && asset ? asset : null;
	}
}
