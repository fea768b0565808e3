/*
 * Plays scene-wide scripted events one at a time. The controller's children are queued at
 * construction, enqueNewEvent adds more at run time, and update executes only the current event.
 * When that event reports finished, its GameObject is destroyed and the next event is dequeued.
 * pauseEvents stops new events from starting, and forceStopEvents also holds the current event
 * aside until playEvents resumes it.
 */
using System.Collections.Generic;
using UnityEngine;

namespace cynoro
{
    public class ScriptedEventSequence
    {
        private Queue<ScriptedEvent> sequence;

        /// <summary>
        /// Holds the event interrupted by forceStopEvents; while it is set, enqueNewEvent queues
        /// new events instead of starting them.
        /// </summary>
        private ScriptedEvent previous_scripted_event;
        private ScriptedEvent current_scripted_event;
        private bool running;

        public ScriptedEventSequence(bool startOnPlay, ScriptedEventSequenceController controller)
        {
            sequence = new Queue<ScriptedEvent>();
            previous_scripted_event = null;
            current_scripted_event = null;
            // With startOnPlay false, tryPlayNextEvent leaves nothing current, and the queue waits
            // for playEvents.
            running = startOnPlay;

            foreach (Transform child in controller.transform)
            {
                var evt = child.GetComponent<ScriptedEvent>();
                if (evt != null)
                {
                    sequence.Enqueue(evt);
                }
            }

            // if nothing is waiting play, the rest will be called asynchronously when we enqueue a new event
            if (sequence.Count > 0)
                tryPlayNextEvent();
        }

        public void update()
        {
            if (current_scripted_event != null)
                current_scripted_event.execute();
        }

        public void playEvents()
        {
            running = true;

            // The held event is resumed once; clearing it lets new events start again.
            if (previous_scripted_event != null)
            {
                current_scripted_event = previous_scripted_event;
                previous_scripted_event = null;
            }

            if (current_scripted_event == null && sequence.Count > 0)
                tryPlayNextEvent();
        }

        public void pauseEvents()
        {
            running = false;
        }

        public void forceStopEvents()
        {
            pauseEvents();

            previous_scripted_event = current_scripted_event;
            current_scripted_event = null;
        }

        public void enqueNewEvent(ScriptedEvent evt)
        {
            // An event starts at once only when the sequence is running and nothing is current or
            // held; otherwise it waits in the queue behind any earlier events.
            if(running && current_scripted_event == null && previous_scripted_event == null)
            {
                current_scripted_event = evt;
                current_scripted_event.onFinished += onEventFinished;
                toggleInput();
            }
            else
            {
                sequence.Enqueue(evt);
            }
        }

        private void onEventFinished()
        {
            current_scripted_event.onFinished -= onEventFinished;
            // Destroying the finished event's object means each event runs through the sequence
            // only once.
            GameObject.Destroy(current_scripted_event.gameObject);

            // If the sequence is paused at this point, tryPlayNextEvent clears current, and a
            // later playEvents picks up the queue.
            if (sequence.Count > 0)
            {
                tryPlayNextEvent();
            }
            else
            {
                current_scripted_event = null;
            }
        }

        private void toggleInput()
        {
        }

        private void tryPlayNextEvent()
        {
            if (running)
            {
                current_scripted_event = sequence.Dequeue();
                current_scripted_event.onFinished += onEventFinished;
                toggleInput();
            }
            else
            {
                current_scripted_event = null;
            }
        }
    }
}
