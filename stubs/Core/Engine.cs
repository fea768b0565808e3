// Stand-in for the Unity player loop: object lifetimes, messages, the order of one frame, scene
// loading and the editor's play start. Not a Unity API; EngineHost (below) is what the example and
// the tests call to drive it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine {
	internal static class Engine {
		internal static readonly List<SceneData> loaded_scenes = new List<SceneData>();
		internal static SceneData active_scene;
		internal static SceneData ddol_scene = new SceneData("DontDestroyOnLoad");
		internal static readonly Dictionary<string, Action> registered_scenes = new Dictionary<string, Action>();
		internal static readonly List<(string name, LoadSceneMode mode, AsyncOperation op)> pending_loads = new List<(string, LoadSceneMode, AsyncOperation)>();
		internal static readonly List<(string name, AsyncOperation op)> pending_unloads = new List<(string, AsyncOperation)>();
		internal static readonly HashSet<Type> adding = new HashSet<Type>();
		internal static readonly List<Component> behaviours = new List<Component>();
		internal static readonly List<Object> pending_destroys = new List<Object>();
		internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
		internal static SceneData building_scene;
		internal static bool building_prefab;
		internal static bool playing, quit_requested;
		private static readonly Dictionary<(Type, string), MethodInfo> message_cache = new Dictionary<(Type, string), MethodInfo>();

		internal static void reset() {
			loaded_scenes.Clear();
			active_scene = null;
			ddol_scene = new SceneData("DontDestroyOnLoad") { awake = true };
			registered_scenes.Clear();
			pending_loads.Clear();
			pending_unloads.Clear();
			adding.Clear();
			behaviours.Clear();
			pending_destroys.Clear();
			resources.Clear();
			Coroutines.all.Clear();
			building_scene = null;
			building_prefab = false;
			playing = quit_requested = false;
			Time.reset();
			Application.reset();
		}

		// Every GameObject of the loaded scenes (and DontDestroyOnLoad), depth first, inactive ones too.
		internal static IEnumerable<GameObject> liveObjects() {
			foreach (SceneData scene in loaded_scenes.Append(ddol_scene).ToArray()) {
				if (!scene.awake) continue;
				foreach (GameObject root in scene.roots.ToArray()) {
					foreach (GameObject go in root.hierarchy(true)) yield return go;
				}
			}
		}

		internal static SceneData sceneForNewObjects() {
			if (building_prefab) return null;
			if (building_scene != null) return building_scene;
			if (active_scene == null) {
				active_scene = new SceneData("Untitled") { awake = true };
				loaded_scenes.Add(active_scene);
			}
			return active_scene;
		}

		internal static void placeNew(GameObject go) {
			go.scene_data = sceneForNewObjects();
			go.is_asset = go.scene_data == null;
			go.scene_data?.roots.Add(go);
		}

		#region Messages
		internal static MethodInfo findMessage(Type type, string name) {
			if (message_cache.TryGetValue((type, name), out MethodInfo cached)) return cached;
			MethodInfo found = null;
			for (Type t = type; t != null && t != typeof(Component) && found == null; t = t.BaseType) {
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && !m.IsAbstract && !m.ContainsGenericParameters);
			}
			message_cache[(type, name)] = found;
			return found;
		}

		internal static void send(Object target, string name, params object[] args) {
			MethodInfo m = findMessage(target.GetType(), name);
			if (m == null) return;
			ParameterInfo[] ps = m.GetParameters();
			object[] call_args = ps.Length == 0 ? null : ps.Select((p, i) => i < args.Length ? args[i] : p.DefaultValue).ToArray();
			try {
				m.Invoke(target, call_args);
			}
			catch (TargetInvocationException e) {
				Debug.LogException(e.InnerException ?? e);
			}
			catch (Exception e) {
				Debug.LogException(e);
			}
		}

		// Sends a message to every started, active and enabled behaviour, in creation order.
		internal static void broadcast(string name) {
			foreach (Component c in behaviours.ToArray()) {
				if (c.started && c is Behaviour b && b.isActiveAndEnabled) send(c, name);
			}
		}
		#endregion

		#region Lifetimes
		internal static void awaken(Component c) {
			if (c.awoken || c.is_destroyed) return;
			c.awoken = true;
			if (!(c is Behaviour b)) return;
			behaviours.Add(c);
			send(c, "Awake");
			if (b.enabled && !c.is_destroyed && c.gameObject.activeInHierarchy) enable(b);
		}

		internal static void enable(Behaviour b) {
			b.enabled_called = true;
			send(b, "OnEnable");
		}

		internal static void disable(Behaviour b) {
			if (!b.enabled_called) return;
			b.enabled_called = false;
			send(b, "OnDisable");
		}

		internal static void awakenHierarchy(GameObject root) {
			foreach (GameObject go in root.hierarchy(false).ToArray()) {
				foreach (Component c in go.components.ToArray()) {
					if (!go.activeInHierarchy) break;
					if (!c.awoken) awaken(c);
					else if (c is Behaviour b && b.enabled && !b.enabled_called) enable(b);
				}
			}
		}

		internal static void activateHierarchy(GameObject go) => awakenHierarchy(go);

		// After the object went inactive: OnDisable where OnEnable ran, and its coroutines end.
		internal static void deactivateHierarchy(GameObject root) {
			foreach (GameObject go in root.hierarchy(true).ToArray()) {
				if (go.activeInHierarchy) continue;
				foreach (Component c in go.components.ToArray()) {
					if (c is Behaviour b) disable(b);
					if (c is MonoBehaviour mb) Coroutines.stopAll(mb);
				}
			}
		}

		internal static void hierarchyChanged(GameObject go, bool was_live, bool was_active) {
			bool live = go.IsLive, active = go.activeInHierarchy;
			if (live && active && !(was_live && was_active)) activateHierarchy(go);
			else if (was_live && was_active && !(live && active)) deactivateHierarchy(go);
		}

		internal static void destroyNow(Object obj) {
			if (obj.is_destroyed) return;
			if (obj is GameObject go) {
				GameObject[] all = go.hierarchy(true).ToArray();
				foreach (GameObject g in all) {
					foreach (Component c in g.components.ToArray()) {
						if (c is Behaviour b) disable(b);
						if (c is MonoBehaviour mb) Coroutines.stopAll(mb);
					}
				}
				foreach (GameObject g in all) {
					foreach (Component c in g.components.ToArray()) {
						if (c.awoken) send(c, "OnDestroy");
					}
				}
				foreach (GameObject g in all) {
					foreach (Component c in g.components) {
						c.is_destroyed = true;
						behaviours.Remove(c);
					}
					g.is_destroyed = true;
				}
				Transform parent = go.transform.parent_transform;
				if (parent != null) parent.children.Remove(go.transform);
				else go.scene_data?.roots.Remove(go);
			}
			else if (obj is Component comp) {
				if (comp is Transform) {
					Debug.LogError("Destroy: a Transform goes only with its GameObject");
					return;
				}
				if (comp is Behaviour b) disable(b);
				if (comp is MonoBehaviour mb) Coroutines.stopAll(mb);
				if (comp.awoken) send(comp, "OnDestroy");
				comp.is_destroyed = true;
				behaviours.Remove(comp);
				comp.gameObject?.components.Remove(comp);
			}
			else {
				if (obj is ScriptableObject) {
					send(obj, "OnDisable");
					send(obj, "OnDestroy");
				}
				obj.is_destroyed = true;
			}
		}

		private static void runDestroys() {
			Object[] due = pending_destroys.ToArray();
			pending_destroys.Clear();
			foreach (Object obj in due) destroyNow(obj);
		}

		private static void runStarts() {
			for (int pass = 0; pass < 16; pass++) {
				Component[] due = behaviours.Where(c => !c.started && c is Behaviour b && b.isActiveAndEnabled).ToArray();
				if (due.Length == 0) return;
				foreach (Component c in due) {
					if (c.started || !((Behaviour) c).isActiveAndEnabled) continue;
					c.started = true;
					send(c, "Start");
				}
			}
		}
		#endregion

		#region Scenes
		internal static SceneData loadSceneNow(string name, LoadSceneMode mode) {
			if (!registered_scenes.TryGetValue(name, out Action build)) {
				Debug.LogError($"LoadScene: no scene named '{name}' is registered");
				return null;
			}
			if (mode == LoadSceneMode.Single) {
				foreach (SceneData old in loaded_scenes.ToArray()) unloadSceneNow(old);
			}
			SceneData scene = new SceneData(name);
			loaded_scenes.Add(scene);
			if (mode == LoadSceneMode.Single || active_scene == null) active_scene = scene;
			SceneData outer = building_scene;
			building_scene = scene;
			try {
				build?.Invoke();
			}
			finally {
				building_scene = outer;
			}
			scene.awake = true;
			foreach (GameObject root in scene.roots.ToArray()) awakenHierarchy(root);
			return scene;
		}

		internal static void unloadSceneNow(SceneData scene) {
			foreach (GameObject root in scene.roots.ToArray()) {
				if (!root.dont_destroy_on_load) destroyNow(root);
				else {
					scene.roots.Remove(root);
					root.scene_data = ddol_scene;
					ddol_scene.roots.Add(root);
				}
			}
			scene.awake = false;
			loaded_scenes.Remove(scene);
			if (active_scene == scene) active_scene = loaded_scenes.FirstOrDefault();
		}

		private static void runSceneOperations() {
			// Queued loads here run in full at the start of the next frame and are marked done at
			// once, while Unity's asynchronous loads can take several frames.
			foreach (var load in pending_loads.ToArray()) {
				pending_loads.Remove(load);
				loadSceneNow(load.name, load.mode);
				if (load.op != null) load.op.isDone = true;
			}
			foreach (var unload in pending_unloads.ToArray()) {
				pending_unloads.Remove(unload);
				SceneData scene = loaded_scenes.FirstOrDefault(s => s.name == unload.name);
				if (scene != null) unloadSceneNow(scene);
				unload.op.isDone = true;
			}
		}
		#endregion

		#region Play
		private static IEnumerable<MethodInfo> initializeMethods(RuntimeInitializeLoadType when) {
			try { Assembly.Load("Game"); } catch (Exception) { }
			foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies()) {
				if (asm != typeof(Engine).Assembly && !asm.GetReferencedAssemblies().Any(a => a.Name == "UnityEngine")) continue;
				Type[] types;
				try { types = asm.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
				foreach (Type t in types) {
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						var attr = m.GetCustomAttribute<RuntimeInitializeOnLoadMethodAttribute>();
						if (attr != null && attr.loadType == when) yield return m;
					}
				}
			}
		}

		private static void runInitializeMethods(RuntimeInitializeLoadType when) {
			foreach (MethodInfo m in initializeMethods(when).ToArray()) {
				try { m.Invoke(null, null); }
				catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
			}
		}

		internal static void play(string sceneName) {
			playing = true;
			// The editor's open scene is named active before anything loads.
			active_scene = new SceneData(sceneName);
			SceneData open_scene = active_scene;
			runInitializeMethods(RuntimeInitializeLoadType.BeforeSceneLoad);
			if (pending_loads.Count == 0 && !quit_requested) {
				if (active_scene == open_scene) active_scene = null;
				loadSceneNow(sceneName, LoadSceneMode.Single);
			}
			else {
				if (active_scene == open_scene) active_scene = null;
				runSceneOperations();
			}
			runInitializeMethods(RuntimeInitializeLoadType.AfterSceneLoad);
		}

		internal static void frame() {
			if (quit_requested) return;
			runSceneOperations();
			runStarts();
			// FixedUpdate and the 2D physics step run exactly once per frame here, while Unity
			// runs them once per fixed timestep, zero or several times in one frame.
			broadcast("FixedUpdate");
			Physics2DEngine.step();
			InputEngine.step();
			broadcast("Update");
			Coroutines.resume(false);
			broadcast("LateUpdate");
			LeanTween.update();
			GUI.beginPass();
			// OnGUI is sent once per frame here, while Unity calls it several times a frame, once
			// for each GUI event such as layout, repaint and input.
			broadcast("OnGUI");
			Application.beforeRender();
			Coroutines.resume(true);
			// Deferred Destroy calls take effect only here, after OnGUI and the end-of-frame
			// coroutines, so those still see the objects alive; Unity destroys them after the
			// Update loop and before rendering.
			runDestroys();
			Time.advance();
		}
		#endregion
	}

	// Not Unity API: what the example program and the tests call to act as the engine and editor.
	public static partial class EngineHost {
		public static void registerScene(string name, Action build) => Engine.registered_scenes[name] = build;

		// A prefab asset: objects made in build belong to no scene, get no messages and are found by
		// no Find; Instantiate makes live copies.
		public static GameObject prefab(string name, Action<GameObject> build = null) {
			bool outer = Engine.building_prefab;
			Engine.building_prefab = true;
			try {
				GameObject go = new GameObject(name);
				build?.Invoke(go);
				return go;
			}
			finally {
				Engine.building_prefab = outer;
			}
		}

		public static void registerResource(string path, Object asset) => Engine.resources[path] = asset;
		public static void play(string sceneName) => Engine.play(sceneName);
		public static void frame() => Engine.frame();
		public static void frames(int count) {
			for (int i = 0; i < count && !Engine.quit_requested; i++) Engine.frame();
		}
		public static bool quitRequested => Engine.quit_requested;

		public static void reset() {
			Engine.reset();
			InputEngine.reset();
			Physics2DEngine.reset();
			LeanTween.reset();
			GUI.reset();
		}
	}
}
