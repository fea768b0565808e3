/*
 * Hosts the EventBus in the scene and pumps it once per frame. Update takes at most one event from
 * the active queue and offers it to the enabled layers from the highest stack index down, stopping
 * as soon as one layer reports it handled. The bus comes either from create or, for a controller
 * placed in a scene, from Start using the inspector values. The inspector fields are then kept in
 * sync with the bus.
 */
using UnityEngine;
using framework.utilities.patterns.factories;

namespace framework.events
{
    public class EventBusController : MonoBehaviour
    {
        /// <summary>
        /// -1 sets every bit, so by default all layers take part in event routing.
        /// </summary>
        private static LayerMask DEFAULT_EVENT_LAYERS = -1;
        private static int DEFAULT_EVENT_CHANNELS = 256;
        
        [SerializeField]
        private LayerMask EventLayers = DEFAULT_EVENT_LAYERS;
        [SerializeField]
        private int EventChannels = DEFAULT_EVENT_CHANNELS;
        
        private EventBus? event_bus;

        public EventBus? Instance => event_bus;
        

        protected void Start()
        {
            if (event_bus == null)
            {
                event_bus = new EventBus(EventLayers, new(EventChannels));
                event_bus.ActiveEventQueueChanged += onEventQueueChanged;
                return;
            }

            // Here the bus came from create, so the inspector fields mirror it instead of
            // overriding it.
            EventLayers = event_bus.EventLayers;
            EventChannels = event_bus.Active.MaxChannels;
        }

        protected void Update()
        {
            if (!event_bus.hasNextEvent())
            {
                return;
            }

            var evt = event_bus.getNextEvent();

            // evaluate events in reverse to prioritize  events with higher layer weights
            for (int i = event_bus.EventLayerStack.Count - 1; i >= 0; --i)
            {
                if (!event_bus.EventLayerStack[i].Enabled)
                {
                    continue;
                }
            
                // Turns the layer index into a single-bit mask, for example index 3 becomes 8,
                // which is the form processNextEventFor expects.
                if (event_bus.processNextEventFor(evt, 1 << event_bus.EventLayerStack[i].Value))
                {
                    break;
                }
            }
        }

        public EventBus? getEventBus()
        {
            return event_bus;
        }

        private void onEventQueueChanged(EventQueue previous, EventQueue current)
        {
            // update inspector representation
            EventChannels = event_bus.Active.MaxChannels;
        }
        
        public static EventBusController create(LayerMask eventLayers, int eventChannels)
        {
            var controller = FindObjectOfType<EventBusController>();

            if (controller != null)
            {
                return controller;
            }

            controller = ObjectFactory.create<EventBusController>("event_bus_controller", typeof(EventBusHandle));
            controller.event_bus = new EventBus(eventLayers, new(eventChannels));
            // The handler is attached only after the bus constructor has set its first queue,
            // which is why EventChannels is assigned explicitly below.
            controller.event_bus.ActiveEventQueueChanged += controller.onEventQueueChanged;
            controller.EventLayers = eventLayers;
            controller.EventChannels = eventChannels;
            
            return controller;
        }
    }
}
