/*
 * Connects a DebugManager to a scene object, so enabling or disabling the component turns the
 * debug camera, pawn and HUD on or off. The manager is built either by create from the passed
 * templates, or in Start from the serialized fields when the controller was placed in a scene.
 * Either way it begins disabled.
 */
using UnityEngine;
using framework.events;
using framework.utilities.patterns.factories;
using framework.gameframework.actors;
using framework.gameframework.actors.camera;
using framework.ui.hud;

namespace framework.diagnostics
{
    public class DebugManagerController : MonoBehaviour
    {
        [SerializeField]
        private BaseCamera Camera;
        [SerializeField]
        private Pawn Pawn;
        [SerializeField]
        private HUD HUD;
        
        private DebugManager debug_manager;

        /// <summary>
        /// Builds a new EventCategory on each read; matching it against stored categories relies on
        /// EventCategory's value equality.
        /// </summary>
        public EventCategory EventCategory => new(Categories.F_INPUT, Categories.F_DEBUG);

        protected void Start()
        {
            if (debug_manager == null)
            {
                debug_manager = new(Camera, Pawn, HUD);
                debug_manager.disable();
                return;
            }

            // Here the manager came from create, so the serialized fields are pointed at the
            // cloned instances instead of the templates.
            Camera = debug_manager.DebugCamera;
            Pawn = debug_manager.DebugPawn;
            HUD = debug_manager.DebugViewport;
        }

        protected void OnEnable()
        {
            // OnEnable runs before Start, and can also run before create assigns the manager,
            // hence the null check.
            if (debug_manager != null)
            {
                debug_manager.enable();
            }
        }

        protected void OnDisable()
        {
            if (debug_manager != null)
            {
                debug_manager.disable();
            }
        }

        public DebugManager? getDebugManager()
        {
            return debug_manager;
        }

        public static DebugManagerController create(BaseCamera camera, Pawn pawn, HUD hud)
        {
            var controller = FindObjectOfType<DebugManagerController>();

            if (controller != null)
            {
                return controller;
            }

            controller = ObjectFactory.create<DebugManagerController>("debug_manager_controller", typeof(DebugManagerHandle));
            controller.debug_manager = new(camera, pawn, hud);
            controller.Camera = camera;
            controller.Pawn = pawn;
            controller.HUD = hud;
            controller.debug_manager.disable();
            
            return controller;
        }
    }
}
