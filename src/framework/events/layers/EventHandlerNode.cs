/*
 * A node in a layer's object tree that carries an EventDispatch built from every IEventHandler
 * component on its own transform. createChild makes each child node an EventHandlerNode as well,
 * so the tree EventBus walks has a dispatcher at every level.
 */
using UnityEngine;
using framework.core.layers;
using framework.core.layers.helpers;

#nullable enable
namespace framework.events.layers
{
    public class EventHandlerNode : ObjectNode
    {
        private EventDispatch dispatcher;
        
        public bool HasEventHandlers => dispatcher.HasEventHandlers;
        public EventDispatch Dispatcher => dispatcher;
        
        public EventHandlerNode(INode parent, Transform transform) : base(parent, transform)
        {
            dispatcher = new(transform.GetComponents<IEventHandler>());
        }

        protected override ObjectNode createChild(Transform child)
        {
            return new EventHandlerNode(this, child);
        }
    }
}
