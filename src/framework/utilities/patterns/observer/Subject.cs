/*
 * Keeps a list of observers and notifies them. BaseSubject stores each observer once and hands the
 * live list to subclasses. Subject and EventSubject call every observer in attach order, and
 * EventSubject also passes an event object.
 */
using System.Collections.Generic;
using UnityEngine;

namespace framework.utilities.patterns.observer {
    public abstract class BaseSubject<T> : ISubject {
        private readonly List<T> observers;

        public int ObserverCount { get { return observers.Count; } }

        public BaseSubject() {
            observers = new List<T>();
        }

        /// <summary>
        /// Duplicates are found with the list's equality check, so attaching the same observer
        /// twice keeps a single entry.
        /// </summary>
        public virtual void attach(T observer) {
            if(!observers.Contains(observer)) {
                observers.Add(observer);
            }
        }

        public virtual void detach(T observer) {
            if(observers.Contains(observer)) {
                observers.Remove(observer);
            }
        }

        public void detachAll() {
            observers.Clear();
        }

        public TSubjectType getAs<TSubjectType>() where TSubjectType : class, ISubject {
            return this as TSubjectType;
        }

        protected List<T> getObservers() {
            return observers;
        }
    }

    public class Subject<T> : BaseSubject<T> where T : IObserver {
        public virtual bool notify() {
            // Null entries are removed first, so they are neither called nor counted. With no
            // observers left, the result is false.
            getObservers().RemoveAll(o => o == null);

            if(ObserverCount == 0) {
                return false;
            }

            // |= does not short-circuit, so every observer is called even after one returns true;
            // results false, true, false give true. Observers must not attach or detach on this
            // subject during the loop, since the list is enumerated directly.
            bool status = false;
            foreach(T o in getObservers()) {
                status |= o.notify(this);
            }

            return status;
        }
    }

    public class EventSubject<T> : BaseSubject<T> where T : IEventObserver {
        public virtual bool notify(IObserverEvent evt) {
            getObservers().RemoveAll(o => o == null);

            if(ObserverCount == 0) {
                return false;
            }

            bool status = false;
            foreach(T o in getObservers()) {
                status |= o.notify(this, evt);
            }

            return status;
        }
    }
}
