namespace framework.gameframework.timing {
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Owns the timers by id and counts the running ones down in creation order. Unknown or
    /// removed ids are ignored.
    /// </summary>
    public class TimerManager {
        private readonly List<CountDownTimer> timers = new List<CountDownTimer>();

        /// <summary>
        /// Makes a timer of type T from info and returns its id; it starts at once when
        /// start_on_creation is set.
        /// </summary>
        public Guid createTimer<T>(TimerCreationInfo info) where T : CountDownTimer, new() {
            T timer = new T();
            timer.setup(Guid.NewGuid(), info);
            timers.Add(timer);

            if (info.start_on_creation) {
                timer.start(true);
            }

            return timer.Id;
        }

        /// <summary>
        /// Runs the timer; with reset its time goes back to its start time first.
        /// </summary>
        public void startTimer(Guid id, bool reset) {
            findTimer(id)?.start(reset);
        }

        /// <summary>
        /// Pauses the timer without a finished call.
        /// </summary>
        public void stopTimer(Guid id) {
            findTimer(id)?.stop();
        }

        public bool isTimerRunning(Guid id) {
            CountDownTimer timer = findTimer(id);
            return timer != null && timer.IsRunning;
        }

        /// <summary>
        /// Counts every running timer down. A timer reaching zero calls its finished delegate with
        /// its id, then its finish behaviour applies. The timers are walked over a copy, so a
        /// finished delegate may create, start or stop timers: one created here is first counted
        /// on the next update, and one stopped before its turn is skipped.
        /// </summary>
        public void update(float deltaTime) {
            foreach (CountDownTimer timer in timers.ToArray()) {
                if (!timer.update(deltaTime)) {
                    continue;
                }

                timer.finish();

                switch (timer.FinishBehaviour) {
                    case TimerFinishedBehaviour.RESET_START_ON_FINSHED:
                        timer.start(true);
                        break;
                    case TimerFinishedBehaviour.RESET_STOP_ON_FINISHED:
                        timer.reset();
                        if (timer.IsRunning) {
                            timer.stop();
                        }
                        break;
                    case TimerFinishedBehaviour.REMOVE_ON_FINISHED:
                        timers.Remove(timer);
                        break;
                }
            }
        }

        private CountDownTimer findTimer(Guid id) {
            return timers.Find(t => t.Id == id);
        }
    }
}
