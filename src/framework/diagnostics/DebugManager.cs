/*
 * Holds runtime copies of a debug camera, pawn and HUD and switches all three on or off together.
 * The constructor clones the given templates. enable and disable set the active state of the three
 * objects and log the change, and each does nothing when already in the requested state.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using framework.events;
using framework.gameframework;
using framework.gameframework.actors;
using framework.gameframework.actors.camera;
using framework.utilities.dispatchers;
using framework.ui.hud;

namespace framework.diagnostics
{
    public class DebugManager
    {
        private BaseCamera debug_camera;
        private Pawn debug_pawn;
        private HUD debug_hud;

        public bool IsEnabled => debug_enabled;
        public BaseCamera DebugCamera => debug_camera;
        public Pawn DebugPawn => debug_pawn;
        public HUD DebugViewport => debug_hud;

        /// <summary>
        /// Starts true so that the first disable call really deactivates the freshly cloned
        /// objects; both controller paths call disable right after construction.
        /// </summary>
        private bool debug_enabled = true;
        
        
        public DebugManager(BaseCamera cameraTemplate,
                            Pawn pawnTemplate,
                            HUD hudTemplate)
        {
            Debug.Log($"{GetType().Name} created!");

            // Templates are cloned rather than used directly, so the debug objects in the scene
            // are separate from the objects passed in.
            debug_camera = UnityEngine.Object.Instantiate(cameraTemplate);
            debug_pawn = UnityEngine.Object.Instantiate(pawnTemplate);
            debug_hud = UnityEngine.Object.Instantiate(hudTemplate);
        }

        public void enable()
        {
            if (debug_enabled)
            {
                return;
            }

            debug_enabled = true;

            debug_camera.gameObject.SetActive(true);
            debug_pawn.gameObject.SetActive(true);
            debug_hud.gameObject.SetActive(true);

            Debug.Log("Debugging enabled");
        }

        public void disable()
        {
            if (!debug_enabled)
            {
                return;
            }

            debug_enabled = false;
            
            debug_camera.gameObject.SetActive(false);
            debug_pawn.gameObject.SetActive(false);
            debug_hud.gameObject.SetActive(false);

            Debug.Log("Debugging disabled");
        }
    }
}
