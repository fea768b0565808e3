/*
 * Layer stack whose layers are created as EventLayers, so EventBus can cast the layers it finds to
 * EventLayer and walk their handler nodes.
 */
using UnityEngine;
using framework.core.layers;

#nullable enable
namespace framework.events.layers
{
    public class EventLayerStack : ObjectLayerStack
    {
        public EventLayerStack(LayerMask layers) : base(layers)
        {
            // left empty intentionally
        }

        protected override ObjectLayer createLayer(int layer, GameObject[] gameObjects)
        {
            return new EventLayer(layer, gameObjects);
        }
    }
}
