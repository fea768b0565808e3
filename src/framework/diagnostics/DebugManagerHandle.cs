/*
 * Resolves the DebugManager for InstanceHandle by finding the first DebugManagerController in the
 * scene. It gives null when there is no controller or the controller has no manager.
 */
using UnityEngine;
using Object = UnityEngine.Object;
using framework.utilities;

#nullable enable
namespace framework.diagnostics
{
    public class DebugManagerHandle : InstanceHandle<DebugManager>
    {
        protected override DebugManager? getHandle()
        {
            var controller = FindObjectOfType<DebugManagerController>();

            if (controller == null)
            {
                return null;
            }

            return controller.getDebugManager();
        }
    }
}
