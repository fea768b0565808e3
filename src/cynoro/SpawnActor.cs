/*
 * Instantiates Prefab at SpawnLocation's position and rotation, either on the first execute when
 * Delay is 0 or when a countdown timer of Delay ends. onStart polls for the TimerManager and then
 * creates the timer without starting it. execute starts the timer, and its finished callback
 * spawns the prefab and finishes the event.
 */
using System;
using System.Collections;
using UnityEngine;
using framework.gameframework;
using framework.gameframework.timing;

namespace cynoro
{
    public class SpawnActor : ScriptedEvent
    {
        [SerializeField]
        private GameObject Prefab;
        [SerializeField]
        private PointOfInterest SpawnLocation;
        [SerializeField]
        private float Delay;

        private TimerManager timer_manager;

        private Guid spawn_timer_id;

        public override void execute()
        {
            if (IsFinished)
                return;

            // Delay is compared exactly to 0, so any nonzero value, however small, goes through
            // the timer.
            if(Delay == 0)
            {
                GameObject.Instantiate(Prefab, SpawnLocation.position, SpawnLocation.rotation);
                finishEvent();
            }
            else
            {
                if (timer_manager != null)
                {
                    // The id stays Guid.Empty until the timer exists, so nothing starts before
                    // then; the running check keeps the per-frame execute from restarting a timer
                    // that is already counting.
                    if (spawn_timer_id != Guid.Empty)
                    {
                        if (!timer_manager.isTimerRunning(spawn_timer_id))
                        {
                            timer_manager.startTimer(spawn_timer_id, true);
                        }
                    }
                }
            }
        }

        protected override void onStart()
        {
            spawn_timer_id = Guid.Empty;
            StartCoroutine(initializeTimerManager());
        }

        private void onDelayTimerFinised(Guid timerId)
        {
            if (timerId == spawn_timer_id)
            {
                GameObject.Instantiate(Prefab, SpawnLocation.position, SpawnLocation.rotation);
                finishEvent();
            }
        }

        private IEnumerator initializeTimerManager()
        {
            timer_manager = GamePlayStatics.get<TimerManager>();

            if (timer_manager == null)
            {
                yield return new WaitForEndOfFrame();
                StartCoroutine(initializeTimerManager());
                // yield break ends this failed attempt, so only the retry that succeeds creates
                // the timer.
                yield break;
            }

            TimerCreationInfo spawn_timer_info = new TimerCreationInfo();
            spawn_timer_info.start_time = Delay;
            spawn_timer_info.start_on_creation = false;
            spawn_timer_info.finish_behaviour = TimerFinishedBehaviour.REMOVE_ON_FINISHED;
            spawn_timer_info.finished_delegate += onDelayTimerFinised;

            spawn_timer_id = timer_manager.createTimer<CountDownTimer>(spawn_timer_info);
        }
    }
}
