using UnityEngine;
using framework.core.layers;

#nullable enable
namespace framework.events.layers
{
    /// <summary>
    /// An ObjectLayer used for routing events.
    /// </summary>
    public class EventLayer : ObjectLayer
    {
        public EventLayer(int layer, GameObject[] gameObjects) : base(layer, gameObjects)
        {
            // left empty intentionally
        }
    }
}
