/*
 * Lists four named options, starting with NONE, for what a timer does when finished.
 */
namespace framework.gameframework.timing {
    public enum TimerFinishedBehaviour { NONE, RESET_START_ON_FINSHED, RESET_STOP_ON_FINISHED, REMOVE_ON_FINISHED }
}
