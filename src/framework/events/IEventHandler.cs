/*
 * Declares a handler that exposes an EventCategory and a handleEvent method returning a bool for
 * each event.
 */
namespace framework.events {
    public interface IEventHandler {
        EventCategory EventCategory { get; }
        bool handleEvent(IEvent evt);
    }
}
