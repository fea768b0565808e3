namespace framework.gameframework.timing {
    using System;

    /// <summary>
    /// Counts down from its start time while running and raises the finished delegate of its
    /// TimerEventInfo at zero.
    /// </summary>
    public class CountDownTimer {
        private Guid id;
        private float start_time;
        private float time;
        private bool is_running;
        private TimerFinishedBehaviour finish_behaviour;
        private TimerEventInfo event_info;

        public Guid Id => id;
        public bool IsRunning => is_running;
        public TimerFinishedBehaviour FinishBehaviour => finish_behaviour;

        /// <summary>
        /// Called once by TimerManager.createTimer; the timer starts stopped at its start time.
        /// </summary>
        public void setup(Guid timerID, TimerCreationInfo info) {
            id = timerID;
            start_time = info.start_time;
            time = info.start_time;
            finish_behaviour = info.finish_behaviour;
            event_info.finished_delegate = info.finished_delegate;
        }

        /// <summary>
        /// With reset the time goes back to the start time first; without it the timer goes on
        /// from where it was stopped.
        /// </summary>
        public void start(bool reset) {
            if (reset) {
                time = start_time;
            }

            is_running = true;
        }

        public void stop() {
            is_running = false;
        }

        /// <summary>
        /// Goes back to the start time without changing whether the timer runs.
        /// </summary>
        public void reset() {
            time = start_time;
        }

        /// <summary>
        /// Counts a running timer down by deltaTime. Returns true when it reached zero on this
        /// update; it is then stopped and finish() is left to the caller.
        /// </summary>
        public bool update(float deltaTime) {
            if (!is_running) {
                return false;
            }

            time = Math.Max(0.0f, time - deltaTime);

            if (time > 0.0f) {
                return false;
            }

            is_running = false;
            return true;
        }

        public void finish() {
            event_info.finished_delegate?.Invoke(id);
        }
    }
}
