/*
 * Finds the DialogManager by searching the scene for a DialogManagerController. Gives null when
 * there is no controller or its Start has not run yet.
 */
using framework.utilities;
using UnityEngine;

namespace cynoro
{
    public class DialogManagerHandle : InstanceHandle<DialogManager>
    {
        protected override DialogManager getHandle()
        {
            DialogManagerController controller = FindObjectOfType<DialogManagerController>();
            if (controller == null) {
                return null;
            }
            return controller.getDialogManager();
        }
    }
}
