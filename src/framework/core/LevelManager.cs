/*
 * Loads and unloads scenes, either directly or as asynchronous operations run one at a time
 * through coroutines started via GamePlayStatics. Loads and unloads each keep their own current
 * operation and FIFO queue, so a load and an unload can overlap but two loads cannot. A request
 * made while one is running is queued. When the running operation finishes it starts the next
 * queued one, and it clears its current operation only once the queue is empty.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

using framework.gameframework;

namespace framework.core {
	public class LevelManager {
		private struct LevelLoadOperation {
			public string scene_name;
			public LoadSceneMode scene_mode;
			public bool scene_activated;
			public LevelLoadOperation(string name, LoadSceneMode mode, bool activate) {
				scene_name = name;
				scene_mode = mode;
				scene_activated = activate;
			}
		}

		private struct LevelUnloadOperation {
			public string scene_name;
			public LevelUnloadOperation(string name) {
				scene_name = name;
			}
		}

		/// <summary>
		/// Non-null while a load chain is running; loadLevelAsync uses it to choose between
		/// starting now and queueing.
		/// </summary>
		private AsyncOperation current_load_async_operation;
		private AsyncOperation current_unload_async_operation;
		private Queue<LevelLoadOperation> async_load_operations;
		private Queue<LevelUnloadOperation> async_unload_operations;

		public LevelManager() {
			Debug.Log($"{GetType().Name} created!");
			async_load_operations = new Queue<LevelLoadOperation>();
			async_unload_operations = new Queue<LevelUnloadOperation>();
		}

		public void loadLevel(string name, LoadSceneMode mode, bool activate) {
			SceneManager.LoadScene(name, mode);

			if (activate) {
				// Activation has to wait a frame; see activateLoaded.
				GamePlayStatics.startCoroutine(activateLoaded(name));
			}
		}

		// LoadScene loads the scene in the next frame, and only a loaded scene can be made active.
		private IEnumerator activateLoaded(string name) {
			yield return null;
			SceneManager.SetActiveScene(SceneManager.GetSceneByName(name));
		}

		public void loadLevelAsync(string name, LoadSceneMode mode, bool activate) {
			// Example: requesting A, then B and C before A finishes, starts A and queues B then C,
			// so the three load in that order.
			if (current_load_async_operation == null) {
				GamePlayStatics.startCoroutine(loadAsync(name, mode, activate));
				return;
			}
			async_load_operations.Enqueue(new LevelLoadOperation(name, mode, activate));
		}

		public void loadLevel(Level level, LoadSceneMode mode, bool activate) {
			loadLevel(level.SceneName, mode, activate);
		}

		public void loadLevelAsync(Level level, LoadSceneMode mode, bool activate) {
			loadLevelAsync(level.SceneName, mode, activate);
		}

		public void unloadLevelAsync(string name) {
			if (current_unload_async_operation == null) {
				GamePlayStatics.startCoroutine(unloadAsync(name));
				return;
			}
			async_unload_operations.Enqueue(new LevelUnloadOperation(name));
		}

		public void unloadLevelAsync(Level level) {
			unloadLevelAsync(level.SceneName);
		}

		private IEnumerator loadAsync(string name, LoadSceneMode mode, bool activate) {
			current_load_async_operation = SceneManager.LoadSceneAsync(name, mode);
			while (!current_load_async_operation.isDone) {
				// Polls isDone once per frame instead of yielding the AsyncOperation itself.
				yield return new WaitForEndOfFrame();
			}
			if (activate) {
				SceneManager.SetActiveScene(SceneManager.GetSceneByName(name));
			}
			// Handing off straight to the next queued load keeps current_load_async_operation
			// non-null, so requests arriving meanwhile still join the queue instead of starting a
			// parallel load.
			if (async_load_operations.Count > 0) {
				LevelLoadOperation op = async_load_operations.Dequeue();
				GamePlayStatics.startCoroutine(loadAsync(op.scene_name, op.scene_mode, op.scene_activated));
			}
			else {
				current_load_async_operation = null;
			}
		}

		private IEnumerator unloadAsync(string name) {
			current_unload_async_operation = SceneManager.UnloadSceneAsync(name);
			while (!current_unload_async_operation.isDone) {
				yield return new WaitForEndOfFrame();
			}
			if (async_unload_operations.Count > 0) {
				LevelUnloadOperation op = async_unload_operations.Dequeue();
				GamePlayStatics.startCoroutine(unloadAsync(op.scene_name));
			}
			else {
				current_unload_async_operation = null;
			}
		}
	}

}
