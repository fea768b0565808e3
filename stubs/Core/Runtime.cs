// Stand-in for Unity's Time, Debug, Application and Resources (core module).
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public static class Time {
		/// <summary>
		/// Every frame advances by this fixed step, and deltaTime, unscaledDeltaTime and
		/// fixedDeltaTime all return it, while Unity's deltaTime measures the real frame time.
		/// </summary>
		private const float STEP = 0.02f;
		public static float deltaTime => STEP;
		public static float unscaledDeltaTime => STEP;
		public static float fixedDeltaTime => STEP;
		public static float time { get; private set; }
		public static int frameCount { get; private set; }
		internal static void advance() {
			time += STEP;
			frameCount++;
		}
		internal static void reset() {
			time = 0f;
			frameCount = 0;
		}
	}

	public enum LogType { Error, Warning, Log, Exception }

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

		public static void Quit() {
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

		/// <summary>
		/// The stack trace argument is always an empty string in this stub, unlike Unity, which
		/// passes one.
		/// </summary>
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
		public static T Load<T>(string path) where T : Object => Engine.resources.TryGetValue(path.Replace('\\', '/'), out Object asset) && asset ? asset as T : null;
	}
}
