/*
 * Routes queued events to handler components registered on layered game objects. Events come from
 * the active EventQueue, and processNextEventFor walks the handler trees of one layer depth-first,
 * stopping at the first dispatcher that reports the event consumed. Queues are kept by ID and only
 * switched, never removed, and ActiveEventQueueChanged listeners get the old and new queue on each
 * switch. Objects join or leave the layer stack through subscribe and unsubscribe.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using framework.core.layers;
using framework.events.layers;

#nullable enable
namespace framework.events
{
    public class EventBus
    {
        public delegate void EventBusEvent(EventQueue? previous, EventQueue? current);
        public EventBusEvent? ActiveEventQueueChanged;
        
        /// <summary>
        /// Stack of layered object events, this layering filters the objects unique events  
        /// </summary>
        private EventLayerStack layer_stack;

        /// <summary>
        /// Current EventQueue
        /// When set the new caller is subscribed to the list
        /// </summary>
        public EventQueue? Active
        {
            get
            {
                // Guid.Empty marks that no queue is active.
                if(current == Guid.Empty)
                {
                    return null;
                }
                
                return event_queues[current];
            }
            set
            {
                Guid previous = current;
                
                if (value == null)
                {
                    current = Guid.Empty; 
                    // If nothing was active before, previous is Guid.Empty, which is not a stored
                    // key, so listeners receive null for the old queue.
                    ActiveEventQueueChanged?.Invoke(event_queues.GetValueOrDefault(previous), null);
                    return;
                }
                
                // Setting a known queue only reactivates it; a new queue is stored first so the
                // lookup below finds it.
                if (event_queues.ContainsKey(value.QueueID))
                {
                    current = value.QueueID;
                }
                else
                {
                    event_queues.Add(value.QueueID, value);
                    current = value.QueueID;
                }
                
                ActiveEventQueueChanged?.Invoke(event_queues.GetValueOrDefault(previous), event_queues[current]);
            }
        }

        private Guid current = Guid.Empty;
        
        /// <summary>
        /// Holds the existing event queues for this game session; The user is able to create a new
        /// event queue but not delete one, in order to keep reference intact
        /// </summary>
        private Dictionary<Guid, EventQueue> event_queues = new();

        public LayerMask EventLayers => layer_stack.Masks;
        public EventLayerStack EventLayerStack => layer_stack;


        public EventBus(LayerMask eventLayers, EventQueue queue)
        {
            Debug.Log($"{GetType().Name} created!");
            
            layer_stack = new EventLayerStack(eventLayers);
            // No listener can be attached yet, so setting the first queue raises
            // ActiveEventQueueChanged with nobody listening.
            Active = queue;
        }

        public bool hasNextEvent()
        {
            if (Active == null)
            {
                return false;
            }
            
            return !Active.IsEmpty;
        }

        public IEvent? getNextEvent()
        {
            if (Active == null)
            {
                return null;
            }
            
            return Active.getNextEvent();
        }

        public bool processNextEventFor(IEvent evt, int layerToBeProcessed)
        {
            // layerToBeProcessed is a bit mask: EventBusController passes 1 << layer index, for
            // example 8 for layer 3.
            var layer = layer_stack.findLayer(layerToBeProcessed) as EventLayer;

            foreach (EventHandlerNode node in layer)
            {
                // Root nodes are tried in the layer's order; the first one whose tree reports the
                // event handled ends the search.
                if (handleEventFor(node, evt))
                {
                    return true;
                }
            }

            return false;
        }

        public RegisterResult subscribe(GameObject obj)
        {
            return layer_stack.registerObject(obj);
        }
        
        public bool unsubscribe(GameObject obj)
        {
            return layer_stack.unregisterObject(obj);
        }

        public bool isSubscribed(GameObject obj)
        {
            return layer_stack.isRegistered(obj);
        }

        private bool handleEventFor(EventHandlerNode node, IEvent evt)
        {
            // A node's own handlers run before its children, so a consuming handler on a parent
            // keeps the event from every descendant.
            if (node.Dispatcher.dispatch(evt))
            {
                return true;
            }

            if (node.HasChildren)
            {
                foreach (var childNode in node.Childeren)
                {
                    if (handleEventFor(childNode as EventHandlerNode, evt))
                    {
                        return true;
                    }
                }
            }

            return false;
        }
    }
}
