/*
 * Observer contract whose notify receives only the subject and returns a bool.
 */
namespace framework.utilities.patterns.observer {
    public interface IObserver {
        bool notify(ISubject subject);
    }
}
