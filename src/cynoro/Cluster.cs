/*
 * Runs its child ScriptedEvents in parallel and finishes once each of them has reported finishing.
 * onStart collects the children and subscribes to their onFinished, execute forwards every call to
 * all of them, and onEventFinished counts the reports.
 */
using System.Collections.Generic;
using UnityEngine;

namespace cynoro
{
    public class Cluster : ScriptedEvent
    {
        private List<ScriptedEvent> events;
        private int finished_event_count;

        public override void execute()
        {
            if (IsFinished)
                return;

            // Children that have already finished are still called, but each shown event's execute
            // returns early when IsFinished is set.
            foreach(var e in events)
            {
                e.execute();
            }
        }

        protected override void onStart()
        {
            events = new List<ScriptedEvent>();

            foreach (Transform child in transform)
            {
                var evt = child.GetComponent<ScriptedEvent>();
                if (evt != null)
                {
                    evt.onFinished += onEventFinished;
                    events.Add(evt);
                }
            }

            // With no children there is nothing to wait for, so it finishes at once, as Sequence
            // does.
            if (events.Count == 0)
                finishEvent();
        }

        private void onEventFinished()
        {
            ++finished_event_count;

            // With three children, the third report brings the count to 3 and finishes the
            // cluster.
            if(finished_event_count == events.Count)
            {
                finishEvent();
            }
        }
    }
}
