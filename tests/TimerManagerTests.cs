/*
 * Exercises TimerManager's countdown timers by creating each one through a helper that records the
 * id of every finished timer in a list, then stepping time with update and checking which ids
 * finished and whether a timer still runs. Each test covers one finish behaviour, pausing, or a
 * finished delegate that changes the manager in the middle of an update. xUnit builds a new
 * instance for each test, so the manager and the list start empty every time.
 */
using System;
using System.Collections.Generic;
using framework.gameframework.timing;
using Xunit;

namespace Tests
{
    public class TimerManagerTests
    {
        private readonly TimerManager manager = new TimerManager();
        /// <summary>
        /// Ids in the order their finished delegate fired; the same id appearing twice means that
        /// timer finished twice.
        /// </summary>
        private readonly List<Guid> finished = new List<Guid>();

        // Times are powers of two so the countdown is exact in float.
        private Guid create(TimerFinishedBehaviour behaviour, bool startOnCreation = true, float startTime = 1.0f, Finished onFinished = null)
        {
            TimerCreationInfo info;
            info.start_time = startTime;
            info.start_on_creation = startOnCreation;
            info.finish_behaviour = behaviour;
            // Without a given delegate the timer's id is appended to finished, while a custom
            // delegate replaces this, so that timer's own finish is never recorded.
            info.finished_delegate = onFinished ?? finished.Add;
            return manager.createTimer<CountDownTimer>(info);
        }

        [Fact]
        public void TimerRunsOnlyWhenStartedOnCreation()
        {
            var started = create(TimerFinishedBehaviour.NONE);
            var waiting = create(TimerFinishedBehaviour.NONE, startOnCreation: false);

            // One second equals the default start time, so only the started timer reaches zero.
            manager.update(1.0f);

            Assert.Equal(new[] { started }, finished);
            Assert.False(manager.isTimerRunning(waiting));
        }

        [Fact]
        public void NoneFinishesOnceAtZeroAndStaysStopped()
        {
            var id = create(TimerFinishedBehaviour.NONE);

            manager.update(0.5f);
            Assert.Empty(finished);
            Assert.True(manager.isTimerRunning(id));

            // 0.5 + 0.5 reaches zero exactly; the extra 1.0 step shows a stopped timer does not
            // finish again.
            manager.update(0.5f);
            manager.update(1.0f);
            Assert.Equal(new[] { id }, finished);
            Assert.False(manager.isTimerRunning(id));

            // Still at zero, so a start without reset finishes on the next update.
            manager.startTimer(id, false);
            manager.update(0.125f);
            Assert.Equal(2, finished.Count);
        }

        [Fact]
        public void ResetStartOnFinishedStartsOver()
        {
            var id = create(TimerFinishedBehaviour.RESET_START_ON_FINSHED);

            // After finishing, the timer is set back to 1.0 and keeps running, so two more
            // half-second steps finish it a second time.
            manager.update(1.0f);
            Assert.True(manager.isTimerRunning(id));
            manager.update(0.5f);
            Assert.Single(finished);
            manager.update(0.5f);
            Assert.Equal(new[] { id, id }, finished);
        }

        [Fact]
        public void ResetStopOnFinishedStopsAtStartTime()
        {
            var id = create(TimerFinishedBehaviour.RESET_STOP_ON_FINISHED);

            manager.update(1.0f);
            Assert.Single(finished);
            Assert.False(manager.isTimerRunning(id));

            // Back at the start time: a start without reset needs the full second again.
            manager.startTimer(id, false);
            manager.update(0.5f);
            Assert.Single(finished);
            manager.update(0.5f);
            Assert.Equal(2, finished.Count);
        }

        [Fact]
        public void RemoveOnFinishedForgetsTheTimer()
        {
            var id = create(TimerFinishedBehaviour.REMOVE_ON_FINISHED);

            manager.update(1.0f);
            // The timer was removed when it finished, so starting its id again has no effect and
            // no second finish occurs.
            manager.startTimer(id, true);
            manager.update(1.0f);

            Assert.Single(finished);
            Assert.False(manager.isTimerRunning(id));
        }

        [Fact]
        public void StopPausesWithoutFinishingAndStartResumes()
        {
            var id = create(TimerFinishedBehaviour.NONE);

            // 0.75 elapsed leaves 0.25, which the two 0.125 steps after resuming use up; the
            // 10-second step while stopped consumes none of it.
            manager.update(0.75f);
            manager.stopTimer(id);
            manager.update(10.0f);
            Assert.Empty(finished);
            Assert.False(manager.isTimerRunning(id));

            manager.startTimer(id, false);
            manager.update(0.125f);
            Assert.Empty(finished);
            manager.update(0.125f);
            Assert.Single(finished);
        }

        [Fact]
        public void FinishedDelegateMayCreateATimerDuringUpdate()
        {
            Guid created = Guid.Empty;
            create(TimerFinishedBehaviour.REMOVE_ON_FINISHED,
                onFinished: _ => created = create(TimerFinishedBehaviour.NONE));

            // The first timer finishes and its delegate creates a second timer whose finish is
            // recorded through the default delegate.
            manager.update(1.0f);
            Assert.True(manager.isTimerRunning(created));

            // The new timer was not counted by the update that created it.
            manager.update(0.5f);
            Assert.Empty(finished);
            manager.update(0.5f);
            Assert.Equal(new[] { created }, finished);
        }

        [Fact]
        public void FinishedDelegateMayStopATimerDueInTheSameUpdate()
        {
            Guid later = Guid.Empty;
            // The lambda captures the variable, so by the time it runs it sees the id assigned on
            // the next line; both timers are due in the same update, and the first one stops the
            // second before it can finish.
            create(TimerFinishedBehaviour.NONE, onFinished: _ => manager.stopTimer(later));
            later = create(TimerFinishedBehaviour.NONE);

            manager.update(1.0f);

            Assert.Empty(finished);
            Assert.False(manager.isTimerRunning(later));
        }
    }
}
