/*
 * Observer contract notified with both the subject and an IObserverEvent, returning a bool.
 */
namespace framework.utilities.patterns.observer {
    using framework.utilities.patterns.observer;

    public interface IEventObserver {
        bool notify(ISubject subject, IObserverEvent evt);
    }
}
