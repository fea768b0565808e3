/*
 * Owns the scene object that holds a CheatManager. create returns any controller already in the
 * scene; otherwise it builds one through ObjectFactory and attaches a manager for the given game
 * mode. getCheatManager returns null for a controller that was not made by create.
 */
using UnityEngine;
using framework.gameframework;
using framework.utilities.patterns.factories;

#nullable enable
namespace framework.diagnostics
{
    public class CheatManagerController : MonoBehaviour
    {
        private CheatManager cheat_manager;

        public CheatManager? getCheatManager()
        {
            return cheat_manager;
        }

        public static CheatManagerController create(GameModeBase gameMode)
        {
            var controller = FindObjectOfType<CheatManagerController>();
    
            if (controller != null)
            {
                return controller;
            }

            controller = ObjectFactory.create<CheatManagerController>("cheat_manager_controller", typeof(CheatManagerHandle));
            controller.cheat_manager = new CheatManager(gameMode);
            return controller;
        }
    }
}
