/*
 * Object layer whose nodes are EventHandlerNodes, so the handlers of each game object on this
 * layer are collected into a dispatcher.
 */
using UnityEngine;
using framework.core.layers;
using framework.core.layers.helpers;

#nullable enable
namespace framework.events.layers
{
    public class EventLayer : ObjectLayer
    {
        public EventLayer(int layer, GameObject[] gameObjects) : base(layer, gameObjects)
        {
            // left empty intentionally
        }

        protected override ObjectNode createNode(INode parent, Transform transform)
        {
            return new EventHandlerNode(parent, transform);
        }
    }
}
