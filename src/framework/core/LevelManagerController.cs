/*
 * Provides one LevelManager through a scene component. create reuses any controller already in the
 * scene, or builds one through ObjectFactory with a LevelManagerHandle attached. The handle finds
 * the controller and returns its manager.
 */
using UnityEngine;

using framework.utilities;
using framework.utilities.patterns.factories;

namespace framework.core {
	public class LevelManagerController : MonoBehaviour {
		private LevelManager level_manager;

		protected void Start() {
			// A controller placed in a scene without going through create gets its manager here;
			// one built by create already has it.
			if (level_manager == null) {
				level_manager = new LevelManager();
			}
		}

		public LevelManager getLevelManager() { return level_manager; }

		public static LevelManagerController create() {
			LevelManagerController existing_level_manager_controller = FindObjectOfType<LevelManagerController>();
			if (existing_level_manager_controller != null) {
				return existing_level_manager_controller;
			}
			
			LevelManagerController level_manager_controller = ObjectFactory.create<LevelManagerController>("level_manager_controller", new System.Type[] { typeof(LevelManagerHandle) });
			level_manager_controller.level_manager = new LevelManager();

			return level_manager_controller;
		}
	}

	public class LevelManagerHandle : InstanceHandle<LevelManager> {
		protected override LevelManager getHandle() {
			LevelManagerController level_manager_controller = FindObjectOfType<LevelManagerController>();
			// Returns null when no controller exists, so callers of the handle must check for
			// null.
			if (level_manager_controller == null) {
				return null;
			}
			return level_manager_controller.getLevelManager();
		}
	}
}
