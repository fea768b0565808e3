/*
 * Declares a Guard delegate over an FSMEvent and a target FSMState, plus start, update, reset and
 * stop calls.
 */
namespace framework.utilities.patterns.fsm {
    public delegate bool Guard(FSMEvent trigger, FSMState newState);

    public interface IStateMachine {
        void start();
        void update();
        void reset();
        void stop();
    }
}
