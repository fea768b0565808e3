/*
 * A ScriptedEvent that runs its child events one after another and finishes after the last one.
 * onStart queues the children in sibling order and starts the first. execute forwards only to the
 * current child. Each finish report unsubscribes that child and dequeues the next.
 */
using System.Collections.Generic;
using UnityEngine;

namespace cynoro
{
    public class Sequence : ScriptedEvent
    {
        private Queue<ScriptedEvent> queue;
        private ScriptedEvent current_scripted_event;

        public override void execute()
        {
            if (IsFinished)
                return;

            if (current_scripted_event != null)
                current_scripted_event.execute();
        }

        protected override void onStart()
        {
            queue = new Queue<ScriptedEvent>();
            current_scripted_event = null;

            foreach (Transform child in transform)
            {
                var evt = child.GetComponent<ScriptedEvent>();
                if (evt != null)
                {
                    queue.Enqueue(evt);
                }
            }

            // With no children, tryPlayNextEvent finishes the sequence immediately, during Start.
            tryPlayNextEvent();
        }

        private void onEventFinished()
        {
            // Unsubscribing stops a later invoke of this child's onFinished from advancing the
            // sequence a second time.
            current_scripted_event.onFinished -= onEventFinished;

            if (queue.Count > 0)
            {
                tryPlayNextEvent();
            }
            else
            {
                current_scripted_event = null;
                finishEvent();
            }
        }

        private void tryPlayNextEvent()
        {
            if (queue.Count > 0)
            {
                current_scripted_event = queue.Dequeue();
                current_scripted_event.onFinished += onEventFinished;
            }
            else
            {
                current_scripted_event = null;
                finishEvent();
            }
        }
    }
}
