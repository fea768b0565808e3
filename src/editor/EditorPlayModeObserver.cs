/*
 * Makes play mode start from the configured boot level. Before the first scene loads, it records
 * which scene was open. If that scene is not the boot scene, it loads the boot scene alone, and
 * afterSceneLoad then adds the recorded scene additively. For example, starting from scene B gives
 * the boot scene plus B.
 */
using framework.core;
using framework.core.settings;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace editor {
    public class EditorPlayModeObserver {
        private static string active_scene_name = "";

        [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
        private static void beforeSceneLoad() {
            active_scene_name = SceneManager.GetActiveScene().name;

            Level boot = SceneSetupSettings.Get().GetBootLevel();
            if(boot == null) {
                Debug.LogError("No boot level was setup, please assign a boot level. Open Edit > Project Settings > Maps and Modes to assign it.");
                ApplicationStatus.forceQuit();
                return;
            }

            // An empty name tells afterSceneLoad to do nothing, so the boot scene is not loaded a
            // second time.
            if(boot.SceneName == active_scene_name) {
                active_scene_name = "";
                return;
            }
            
            SceneManager.LoadScene(boot.SceneName, LoadSceneMode.Single);
        }

        [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.AfterSceneLoad)]
        private static void afterSceneLoad() {
            if(active_scene_name == "") {
                return;
            }

            SceneManager.LoadScene(active_scene_name, LoadSceneMode.Additive);
        }
    }
}
