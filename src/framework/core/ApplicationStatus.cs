/*
 * Mirrors Unity application lifecycle events into static flags that other code can poll instead of
 * subscribing itself. A load-time hook attaches one handler per event. The quit, low-memory,
 * unload and before-render flags become true once their event fires, the deep link and focus
 * values take the latest event's argument, and forceQuit asks Unity to quit.
 */
using UnityEngine;

namespace framework.core {
	public static class ApplicationStatus {
		private static bool wants_to_quit = false;
		public static bool WantsToQuit => wants_to_quit;
		private static bool quitting = false;
		public static bool IsQuitting => quitting;
		private static bool low_memory = false;
		public static bool LowMemory => low_memory;
		private static bool unloading = false;
		public static bool Unloading => unloading;
		private static string deep_link = string.Empty;
		public static string DeepLink => deep_link;
		private static bool before_render = false;
		public static bool BeforeRender => before_render;
		private static bool has_focus = false;
		/// <summary>
		/// Holds the argument of the last focusChanged event, true while the application has focus,
		/// and false until any event arrives.
		/// </summary>
		public static bool FocusChanged => has_focus;

		public static void forceQuit() {
			Application.Quit();
		}

		[RuntimeInitializeOnLoadMethod]
		private static void initialize() {
			Application.wantsToQuit += onWantsToQuit;
			Application.quitting += onQuitting;
			Application.lowMemory += onLowMemory;
			Application.unloading += onUnloading;
			Application.deepLinkActivated += onDeepLinkActivated;
			Application.onBeforeRender += onBeforeRender;
			Application.focusChanged += onFocusChanged;
		}

		private static bool onWantsToQuit() {
			wants_to_quit = true;
			// Returning true lets the quit go ahead; returning false from a wantsToQuit handler
			// would cancel it.
			return true;
		}

		private static void onQuitting() {
			quitting = true;
		}

		private static void onLowMemory() {
			low_memory = true;
		}

		private static void onUnloading() {
			unloading = true;
		}

		private static void onDeepLinkActivated(string deepLink) {
			deep_link = deepLink;
		}

		private static void onBeforeRender() {
			before_render = true;
		}

		private static void onFocusChanged(bool focus) {
			has_focus = focus;
		}
	}
}
