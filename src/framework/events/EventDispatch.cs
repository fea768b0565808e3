/*
 * Groups the IEventHandler objects of one node by the EventCategory they declare, and hands each
 * event to the group whose category equals the event's. A handler is added only once per category.
 * dispatch reports success only when a handler accepts an event that is IConsumable.
 */
using System.Collections.Generic;

#nullable enable
namespace framework.events
{
    public class EventDispatch
    {
        private readonly Dictionary<EventCategory, List<IEventHandler>> handlers;
        
        public bool HasEventHandlers => checkIfEventHandlersExist();


        public EventDispatch()
        {
            handlers = new();
        }

        public EventDispatch(IEventHandler[] eventHandlers)
        {
            handlers = new();

            foreach (var handler in eventHandlers)
            {
                subscribe(handler);
            }
        }

        public void subscribe(IEventHandler handler)
        {
            // The handler's category is read at subscribe time; keys use EventCategory equality,
            // so equal but distinct category instances share one list.
            if (handlers.ContainsKey(handler.EventCategory))
            {
                if (!handlers[handler.EventCategory].Contains(handler))
                {
                    handlers[handler.EventCategory].Add(handler);
                }
            }
            else
            {
                handlers.Add(handler.EventCategory, new() {handler});
            }
        }

        public void unsubscribe(IEventHandler handler)
        {
            if (handlers.ContainsKey(handler.EventCategory) &&
                handlers[handler.EventCategory].Contains(handler))
            {
                handlers[handler.EventCategory].Remove(handler);
            }
        }
        
		/// <summary>
		/// Dispatches an event to all the handlers whose category matches the evt category.
		/// </summary>
        public bool dispatch(IEvent evt)
        {
			// Requires an exact match on both main category and subcategory; an event whose
			// category only overlaps a handler's does not reach it.
			if(!handlers.ContainsKey(evt.EventCategory))
            {
				return false;
			}

			foreach(var handler in handlers[evt.EventCategory])
            {
                // Non-consumable events reach every handler in the list and dispatch still returns
                // false, so the bus keeps searching other nodes.
                if (handler.handleEvent(evt) && evt is IConsumable)
                {
                    return true;
                }
			}

            return false;
        }

        private bool checkIfEventHandlersExist()
        {
            foreach (var categoryHandlers in handlers.Values)
            {
                if (categoryHandlers.Count > 0)
                {
                    return true;
                }
            }

            return false;
        }
    }
}
