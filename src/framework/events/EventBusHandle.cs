/*
 * Resolves the EventBus for InstanceHandle from the first EventBusController in the scene. It
 * gives null when there is no controller or the controller has no bus.
 */
using UnityEngine;
using framework.utilities;

#nullable enable
namespace framework.events
{
    public class EventBusHandle : InstanceHandle<EventBus>
    {
        protected override EventBus? getHandle()
        {
            var controller = Object.FindObjectOfType<EventBusController>();

            if (controller == null)
            {
                return null;
            }
            
            return controller.getEventBus();
        }
    }
}
