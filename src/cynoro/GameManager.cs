/*
 * On start, makes its own scene the active one and loads the scene setup settings from Resources.
 * It then creates a game mode controller and a cheat manager controller from the same game mode. A
 * serialized override game mode takes precedence over the settings' game mode, and the settings
 * are required only when no override is set. A missing settings asset or a controller that fails
 * to be created logs an error and force-quits the application.
 */
using UnityEngine;
using framework.core;
using framework.core.settings;
using framework.gameframework;
using framework.diagnostics;
using framework.utilities.patterns;

namespace cynoro {
  internal class GameManager : MonoBehaviour {
    [Tooltip("Use this field to override the game mode for this specific scene.")]
    [SerializeField]
    private Optional<GameModeBase> OverrideGameMode;

    private void Start() {
      // Unity places newly created GameObjects in the active scene, so objects instantiated after
      // this line land in this scene.
      UnityEngine.SceneManagement.SceneManager.SetActiveScene(gameObject.scene);
      SceneSetupSettings settings = Resources.Load<SceneSetupSettings>(SceneSetupSettings.SCENE_SETUP_SETTINGS_RESOURCE_PATH);
      loadGameMode(settings);
      loadCheatManager(settings);
    }

    private void loadGameMode(SceneSetupSettings settings) {
      GameModeController controller = null;
      if (OverrideGameMode.Value == null) {
        if (settings == null) {
          Debug.LogError("No scene setup settings found, quiting application");
          ApplicationStatus.forceQuit();
          return;
        }
        controller = GameModeController.create(settings.GetGameMode());
      } else {
        controller = GameModeController.create(OverrideGameMode.Value);
      }

      if (controller == null) {
        Debug.LogError("Game mode controller was not created.");
        ApplicationStatus.forceQuit();
        return;
      }
    }

    private void loadCheatManager(SceneSetupSettings settings) {
      CheatManagerController controller = null;
      if (OverrideGameMode.Value == null) {
        if (settings == null) {
          Debug.LogError("No scene setup settings found, quiting application");
          ApplicationStatus.forceQuit();
          return;
        }
        controller = CheatManagerController.create(settings.GetGameMode());
      } else {
        controller = CheatManagerController.create(OverrideGameMode.Value);
      }

      if (controller == null) {
        Debug.LogError("Timer manager controller was not created.");
        ApplicationStatus.forceQuit();
        return;
      }
    }
  }
}
