/*
 * Static shortcuts that enable, disable or query a layer on the EventBus found through
 * GamePlayStatics. Each one treats the mask's integer value as a layer index and shifts it into a
 * single-bit mask, so a value of 3 targets mask 8.
 */
using UnityEngine;
using framework.gameframework;

#nullable enable
namespace framework.events.layers
{
    public static class EventLayerActivator
    {
        public static void enableLayer(LayerMask mask)
        {
            GamePlayStatics.get<EventBus>().EventLayerStack.enableLayer((1 << mask));
        }
        
        public static void disableLayer(LayerMask mask)
        {
            GamePlayStatics.get<EventBus>().EventLayerStack.disableLayer((1 << mask));
        }

        public static bool isEnabled(LayerMask mask)
        {
            return GamePlayStatics.get<EventBus>().EventLayerStack.isEnabled(1 << mask);
        }
    }
}
