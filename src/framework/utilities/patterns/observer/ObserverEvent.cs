/*
 * Carries the sending subject and a Handled flag that starts false. accept and decline set the
 * flag, and the last call wins.
 */
using UnityEngine;

namespace framework.utilities.patterns.observer {
    public class ObserverEvent : IObserverEvent {
        public bool Handled { get; private set; }
        public ISubject Sender { get; private set; }

        public ObserverEvent(ISubject sender) {
            Sender = sender;
        }

        public void accept() {
            Handled = true;
        }

        public void decline() {
            Handled = false;
        }
    }
}
