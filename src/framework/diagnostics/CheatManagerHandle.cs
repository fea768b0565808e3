/*
 * Resolves the CheatManager for InstanceHandle by finding the first CheatManagerController in the
 * scene. It gives null when there is no controller or the controller has no manager.
 */
using UnityEngine;
using Object = UnityEngine.Object;
using framework.utilities;

#nullable enable
namespace framework.diagnostics
{
    public class CheatManagerHandle : InstanceHandle<CheatManager>
    {
        protected override CheatManager? getHandle()
        {
            var controller = FindObjectOfType<CheatManagerController>();
    
            if (controller == null)
            {
                return null;
            } 

            return controller.getCheatManager();
        }
    }
}
