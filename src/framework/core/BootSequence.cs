/*
 * Boots the game from a MonoBehaviour. Start first creates the timer, camera, level and event bus
 * controllers in that order, and a failure in any of them logs an error and requests quit. It then
 * checks whether the starting level's scene is already loaded. If that scene is not loaded, a
 * coroutine waits frame by frame until a LevelManager can be fetched, then asks it to load the
 * scene additively and make it active.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;

using framework.utilities;
using framework.gameframework;
using framework.gameframework.timing;
using framework.gameframework.actors.camera;
using framework.gameframework.actors.controllers;
using framework.events;

namespace framework.core {
	internal class BootSequence : MonoBehaviour {
		[Header("Maps and Modes")]
		[SerializeField] private Level StartingLevel;

		[Header("Event System")]
		[SerializeField, Tooltip("Objects on the specified layers will receive events")]
		private LayerMask EventLayers = -1;
		
		public void Start() {
			loadTimers();
			loadCameras();
			loadLevels();
			loadEventBus();
			
			Scene[] scenes = new Scene[SceneManager.sceneCount];
			for (int i = 0; i < SceneManager.sceneCount; i++) {
				scenes[i] = SceneManager.GetSceneAt(i);
			}
			
			// Array.Find returns a default Scene when nothing matches, and that default is not
			// valid; with no StartingLevel the predicate never matches, so the branch below is
			// always entered.
			Scene scene = Array.Find(scenes, (Scene s) => { return StartingLevel != null && s.name == StartingLevel.SceneName; });

			if (!scene.IsValid()) {
				if (StartingLevel == null) {
					ApplicationStatus.forceQuit();
					return;
				}
				// When the starting scene is already loaded, nothing more is done here.
				StartCoroutine(beginPlay());
			}
		}

		private void loadTimers() {
			if (TimerManagerController.create() == null) {
				Debug.LogError("Timer manager controller was not created.");
				ApplicationStatus.forceQuit();
				return;
			}
		}

		private void loadCameras() {
			if (CameraManagerController.create() == null) {
				Debug.LogError("Camera manager controller was not created.");
				ApplicationStatus.forceQuit();
				return;
			}
		}

		private void loadLevels() {
			if (LevelManagerController.create() == null) {
				Debug.LogError("Level manager controller was not created.");
				ApplicationStatus.forceQuit();
				return;
			}
		}

		private void loadEventBus() {
			if (EventBusController.create(EventLayers, 256) == null) {
				Debug.LogError("Event bus controller was not created.");
				ApplicationStatus.forceQuit();
				return;
			}
		}

		private IEnumerator beginPlay() {
			yield return new WaitForEndOfFrame();
			LevelManager levelManager = GamePlayStatics.get<LevelManager>();
			if (levelManager == null) {
				// Retries in a fresh coroutine, one end of frame later, until the manager is
				// available.
				StartCoroutine(beginPlay());
				yield break;
			}
			levelManager.loadLevelAsync(StartingLevel.SceneName, LoadSceneMode.Additive, true);
		}
	}
}
