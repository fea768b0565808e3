/*
 * Drives one door leaf through closed, opening, open and closing by replacing a DoorState and
 * calling its execute on the shared Animator and BoxCollider2D. open and close switch to the
 * transitional state at once and start a countdown as long as the matching clip. When that
 * countdown finishes, onAnimationTimerFinised applies the resting state. Each call first stops the
 * opposite direction's running timer before starting its own. The TimerManager comes from a
 * coroutine that retries each frame, and it must be found before open or close runs.
 */
using framework.gameframework.timing;
using System;
using System.Collections;
using UnityEngine;

namespace cynoro
{
    public class DoorControl : MonoBehaviour
    {
        [SerializeField] private AnimationClip OpenDoor;
        [SerializeField] private AnimationClip CloseDoor;

        private Animator door_animator;
        private BoxCollider2D door_collider;
        private DoorState door_state;

        private TimerManager timer_manager;
        private Guid open_timer_id;
        private Guid close_timer_id;

        private void Start()
        {
            door_animator = GetComponent<Animator>();
            door_collider = GetComponent<BoxCollider2D>();
            door_state = new ClosedDoorState(door_animator, door_collider);
            door_state.execute();
            StartCoroutine(initializeTimerManager());
        }

        public void open()
        {
            // Opening or open doors ignore open, so repeated entries don't restart the animation
            // or its timer.
            if (door_state.StateType != DoorState.Type.OPENING && door_state.StateType != DoorState.Type.OPEN)
            {
                if (close_timer_id != Guid.Empty)
                {
                    if (timer_manager.isTimerRunning(close_timer_id))
                    {
                        timer_manager.stopTimer(close_timer_id);
                    }
                }

                door_state = new OpeningDoorState(door_animator, door_collider);
                door_state.execute();

                TimerCreationInfo timerInfo = new TimerCreationInfo();
                // For example, a 0.75 s clip moves the door to the open state 0.75 s after this
                // call.
                timerInfo.start_time = OpenDoor.length;
                timerInfo.start_on_creation = true;
                timerInfo.finish_behaviour = TimerFinishedBehaviour.REMOVE_ON_FINISHED;
                timerInfo.finished_delegate += onAnimationTimerFinised;

                open_timer_id = timer_manager.createTimer<CountDownTimer>(timerInfo);
            }
        }

        public void close()
        {
            if (door_state.StateType != DoorState.Type.CLOSING && door_state.StateType != DoorState.Type.CLOSE)
            {
                if (open_timer_id != Guid.Empty)
                {
                    if (timer_manager.isTimerRunning(open_timer_id))
                    {
                        timer_manager.stopTimer(open_timer_id);
                    }
                }

                door_state = new ClosingDoorState(door_animator, door_collider);
                door_state.execute();

                TimerCreationInfo timerInfo = new TimerCreationInfo();
                timerInfo.start_time = CloseDoor.length;
                timerInfo.start_on_creation = true;
                timerInfo.finish_behaviour = TimerFinishedBehaviour.REMOVE_ON_FINISHED;
                timerInfo.finished_delegate += onAnimationTimerFinised;

                close_timer_id = timer_manager.createTimer<CountDownTimer>(timerInfo);
            }
        }

        private void onAnimationTimerFinised(Guid timerID)
        {
            // Ids matching neither stored timer are ignored, so only the latest open or close
            // timer sets a resting state.
            if (timerID != open_timer_id && timerID != close_timer_id)
            {
                return;
            }

            if (timerID == open_timer_id)
            {
                // Reset so the next close skips checking a timer that was already removed when it
                // finished.
                open_timer_id = Guid.Empty;
                door_state = new OpenedDoorState(door_animator, door_collider);
                door_state.execute();
            }

            if (timerID == close_timer_id)
            {
                close_timer_id = Guid.Empty;
                door_state = new ClosedDoorState(door_animator, door_collider);
                door_state.execute();
            }
        }

        /// <summary>
        /// Starts a new coroutine after each end of frame instead of looping, until a TimerManager
        /// is returned.
        /// </summary>
        private IEnumerator initializeTimerManager()
        {
            timer_manager = framework.gameframework.GamePlayStatics.get<TimerManager>();

            if (timer_manager == null)
            {
                yield return new WaitForEndOfFrame();
                StartCoroutine(initializeTimerManager());
            }
        }
    }
}
