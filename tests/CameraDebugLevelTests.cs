/*
 * Tests for the camera manager, the debug manager and the level manager, each run in a fresh play
 * session from Play.fresh. Each test builds its actors as prefabs or scene objects through
 * EngineHost, fills their serialized fields with set, and advances the engine with
 * EngineHost.frame or frames before it checks state. Log and warning messages go to one list and
 * every other log type goes to another, so each test can check the messages it expects and end by
 * asserting that nothing else was logged.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using framework.core;
using framework.diagnostics;
using framework.diagnostics.actors;
using framework.diagnostics.ui;
using framework.gameframework;
using framework.gameframework.actors;
using framework.gameframework.actors.camera;
using framework.gameframework.actors.controllers;
using framework.ui.hud;
using Xunit;
using static Example.Project;

namespace Tests {
	public class CameraDebugLevelTests {
		/// <summary>
		/// logs takes Log and Warning messages and errors takes every other LogType. xUnit builds a
		/// new instance for each fact, so both lists start empty in every test.
		/// </summary>
		private readonly List<string> logs = new List<string>(), errors = new List<string>();

		/// <summary>
		/// The session is reset before the handler is added, so only messages from this test reach
		/// the lists.
		/// </summary>
		private void fresh() {
			Play.fresh();
			Application.logMessageReceived += (text, stack, type) => (type == LogType.Log || type == LogType.Warning ? logs : errors).Add(text);
		}

		/// <summary>
		/// With asset true the camera is made through EngineHost.prefab so it can serve as a
		/// template; otherwise it is a live scene object with a Camera and a T component.
		/// </summary>
		private static GameObject camera<T>(string name, bool asset = false) where T : BaseCamera {
			return asset ? EngineHost.prefab(name, go => { go.AddComponent<Camera>(); go.AddComponent<T>(); }) : new GameObject(name, typeof(Camera), typeof(T));
		}

		[Fact]
		public void CameraManagerTracksCamerasAndDebugCameraFollowsPossessedDebugPawn() {
			fresh();
			// hidden exists before the manager, so the manager lists it at once, but while it is
			// inactive ActiveCamera stays null.
			GameObject hidden = camera<StaticCamera>("Hidden");
			hidden.SetActive(false);
			CameraManager manager = CameraManagerController.create().getCameraManager();
			var added = new List<BaseCamera>();
			var removed = new List<BaseCamera>();
			manager.CameraAdded += added.Add;
			manager.CameraRemoved += removed.Add;
			// At this point the manager enumerates exactly one camera, the hidden one.
			Assert.Equal(new object[] { hidden.GetComponent<StaticCamera>() }, manager.Cast<object>());
			Assert.Null(manager.ActiveCamera);

			GameModeBase mode = ScriptableObject.CreateInstance<DefaultGameMode>();
			StaticCamera template = camera<StaticCamera>("Camera", true).GetComponent<StaticCamera>();
			set(template, "ViewportRenderScale", 0.5f);
			set(mode, "CameraTemplate", template);
			set(mode, "PawnTemplate", EngineHost.prefab("Pawn", go => go.AddComponent<DefaultPawn>()).GetComponent<DefaultPawn>());
			set(mode, "ControllerTemplate", EngineHost.prefab("Controller", go => go.AddComponent<DefaultPawnController>()).GetComponent<DefaultPawnController>());
			set(mode, "HUDTemplate", EngineHost.prefab("Viewport", go => { go.AddComponent<Viewport>(); go.SetActive(false); }).GetComponent<Viewport>());
			GameModeController.create(mode);
			// This frame lets the game mode spawn its camera from the template. follow is made
			// afterwards, so added records the spawned camera first and follow second.
			EngineHost.frame();
			DebugCamera follow = camera<DebugCamera>("Follow").GetComponent<DebugCamera>();
			hidden.SetActive(true);
			EngineHost.frame();
			// Unity appends "(Clone)" to the name of an instantiated object, which picks out the
			// camera spawned from the template.
			BaseCamera spawned = Object.FindObjectsOfType<StaticCamera>().Single(c => c.name == "Camera(Clone)");
			Assert.Equal(new BaseCamera[] { spawned, follow }, added);
			// The template's ViewportRenderScale of 0.5 shows up as a 0.5 by 0.5 scaled viewport
			// on the spawned copy.
			Assert.Equal((0.5f, 0.5f), (spawned.ScaledViewportRect.width, spawned.ScaledViewportRect.height));
			// Once reactivated, hidden becomes the active camera even though two cameras were
			// added after it.
			Assert.Same(hidden.GetComponent<Camera>(), manager.ActiveCamera);

			BaseCamera hidden_camera = hidden.GetComponent<StaticCamera>();
			// Destroy takes effect at the end of the frame, so removed is checked only after
			// EngineHost.frame. The active camera then falls back to the spawned one.
			Object.Destroy(hidden);
			EngineHost.frame();
			Assert.Equal(new[] { hidden_camera }, removed);
			Assert.Same(spawned.camera, manager.ActiveCamera);

			// The possessed DebugPawn jumps 10 units: the lag is capped at FocusRadius (1), then
			// eases 75% of the gap a second.
			DebugPawn pawn = new GameObject("DebugPawn", typeof(DebugPawn)).GetComponent<DebugPawn>();
			mode.PawnController.possess(pawn);
			pawn.transform.position = new Vector3(10, 0, 0);
			EngineHost.frame();
			// In x the pawn is 10 ahead, capped to a lag of 1, so the camera sits at 9; z keeps
			// the camera's -5 offset. Fifty frames later x is 9.75, a gap of 0.25 out of the first
			// gap of 1.
			Assert.Equal(new Vector3(9, 0, -5), follow.transform.position);
			EngineHost.frames(50);
			Assert.Equal(9.75f, follow.transform.position.x, 3);
			// move shifts the pawn by one unit right away, from x 10 to 11, with no frame in
			// between.
			mode.PawnController.move(new Vector2(1, 0));
			Assert.Equal(new Vector3(11, 0, 0), pawn.transform.position);
			mode.PawnController.unpossess();
			EngineHost.frame();

			// Larger than the screen (1920 x 1080): reading it from the screen would be out of bounds.
			follow.camera.targetTexture = new RenderTexture(2560, 1440, 24);
			// The screenshot takes the size of the target texture, and RenderTexture.active is
			// expected to be null again afterwards.
			Texture2D shot = follow.takeScreenshot();
			Assert.Equal((2560, 1440), (shot.width, shot.height));
			Assert.Null(RenderTexture.active);
			Assert.Empty(errors);
		}

		[Fact]
		public void DebugManagerCopiesStartHiddenAndShowWhileControllerIsEnabled() {
			fresh();
			GameObject camera_template = camera<DebugCamera>("DebugCamera", true);
			GameObject placed = new GameObject("DebugManager", typeof(DebugManagerController), typeof(DebugManagerHandle));
			var controller = placed.GetComponent<DebugManagerController>();
			set(controller, "Camera", camera_template.GetComponent<DebugCamera>());
			set(controller, "Pawn", EngineHost.prefab("DebugPawn", go => go.AddComponent<DebugPawn>()).GetComponent<DebugPawn>());
			set(controller, "HUD", EngineHost.prefab("DebugViewport", go => go.AddComponent<DebugViewport>()).GetComponent<DebugViewport>());
			// The controller's fields are set before this first frame, when the manager makes its
			// copies.
			EngineHost.frame();
			DebugManager manager = controller.getDebugManager();
			Assert.Same(manager, GamePlayStatics.get<DebugManager>());
			GameObject[] copies = { manager.DebugCamera.gameObject, manager.DebugPawn.gameObject, manager.DebugViewport.gameObject };
			// The first frame logs exactly two lines: creation, then the hidden starting state.
			Assert.Equal(new[] { "DebugManager created!", "Debugging disabled" }, logs);
			Assert.DoesNotContain(camera_template, copies);
			Assert.All(copies, go => Assert.False(go.activeSelf));

			// Turning the controller off and on again runs its enable path, which shows all three
			// copies and logs the change.
			controller.enabled = false;
			controller.enabled = true;
			Assert.Equal("Debugging enabled", logs.Last());
			Assert.All(copies, go => Assert.True(go.activeSelf));
			controller.enabled = false;
			Assert.Equal("Debugging disabled", logs.Last());
			Assert.All(copies, go => Assert.False(go.activeSelf));
			Assert.Empty(errors);
		}

		[Fact]
		public void LevelManagerLoadsAsyncLevelsInRequestOrderAndUnloadsThem() {
			fresh();
			// Each registered scene builds a marker object when it is loaded.
			foreach (string name in new[] { "A", "B", "C" }) EngineHost.registerScene(name, () => new GameObject(name + "Marker"));
			LevelManager levels = LevelManagerController.create().getLevelManager();
			// Lists the loaded scenes' names in load order, separated by single spaces. The
			// session's first scene is listed as "Untitled".
			string loaded() => string.Join(" ", Enumerable.Range(0, SceneManager.sceneCount).Select(i => SceneManager.GetSceneAt(i).name));

			// With the last argument true, A is expected to become the active scene once loaded.
			levels.loadLevel("A", LoadSceneMode.Additive, true);
			EngineHost.frames(2);
			Assert.Equal("Untitled A", loaded());
			Assert.Equal("A", SceneManager.GetActiveScene().name);

			// B and C are requested in the same frame. B loads on the first frame and C on the
			// second, and only B, requested with true, takes over as the active scene.
			levels.loadLevelAsync("B", LoadSceneMode.Additive, true);
			levels.loadLevelAsync("C", LoadSceneMode.Additive, false);
			EngineHost.frame();
			Assert.Equal("Untitled A B", loaded());
			EngineHost.frame();
			Assert.Equal("Untitled A B C", loaded());
			Assert.Equal("B", SceneManager.GetActiveScene().name);

			// Both unloads finish within two frames, leaving the first scene and B.
			levels.unloadLevelAsync("A");
			levels.unloadLevelAsync("C");
			EngineHost.frames(2);
			Assert.Equal("Untitled B", loaded());
			Assert.Empty(errors);
		}
	}
}
