// Stand-in for Unity's UnityEngine.SceneManagement (SceneManager, Scene, LoadSceneMode) and
// AsyncOperation: scenes built by the host's registered code, loaded at the start of a frame.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement {
	internal class SceneData {
		internal readonly string name;
		internal readonly List<GameObject> roots = new List<GameObject>();
		internal bool awake;
		internal SceneData(string name) {
			this.name = name;
		}
	}

	public enum LoadSceneMode { Single, Additive }

	public struct Scene {
		internal readonly SceneData data;
		internal Scene(SceneData data) {
			this.data = data;
		}
		public string name => data?.name;
		public bool isLoaded => data != null && data.awake && Engine.loaded_scenes.Contains(data);
		public bool IsValid() => data != null;
		public GameObject[] GetRootGameObjects() {
			if (!isLoaded) throw new ArgumentException("GetRootGameObjects: the scene is not loaded");
			return data.roots.Where(go => !go.is_destroyed).ToArray();
		}
	}

	public static class SceneManager {
		public static int sceneCount => Engine.loaded_scenes.Count;
		public static Scene GetSceneAt(int index) => new Scene(Engine.loaded_scenes[index]);
		public static Scene GetActiveScene() => new Scene(Engine.active_scene);
		public static bool SetActiveScene(Scene scene) {
			if (!scene.isLoaded) {
				Debug.LogError($"SetActiveScene: '{scene.name}' is not loaded");
				return false;
			}
			Engine.active_scene = scene.data;
			return true;
		}
		public static Scene GetSceneByName(string name) => new Scene(Engine.loaded_scenes.FirstOrDefault(s => s.name == name));

		public static void LoadScene(string sceneName, LoadSceneMode mode) => Engine.pending_loads.Add((sceneName, mode, null));
		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) {
			if (!Engine.registered_scenes.ContainsKey(sceneName)) {
				Debug.LogError($"LoadScene: no scene named '{sceneName}' is registered");
				return null;
			}
			AsyncOperation op = new AsyncOperation();
			Engine.pending_loads.Add((sceneName, mode, op));
			return op;
		}
		public static AsyncOperation UnloadSceneAsync(string sceneName) {
			if (!Engine.loaded_scenes.Any(s => s.name == sceneName)) {
				Debug.LogError($"UnloadSceneAsync: '{sceneName}' is not loaded");
				return null;
			}
			AsyncOperation op = new AsyncOperation();
			Engine.pending_unloads.Add((sceneName, op));
			return op;
		}
	}
}

namespace UnityEngine {
	public class AsyncOperation {
		public bool isDone { get; internal set; }
	}
}
