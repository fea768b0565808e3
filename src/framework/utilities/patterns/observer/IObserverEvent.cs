/*
 * Event handed to IEventObserver, exposing a Handled flag and the sending ISubject.
 */
namespace framework.utilities.patterns.observer {
    public interface IObserverEvent {
        bool Handled { get; }
        ISubject Sender { get; }
    }
}
