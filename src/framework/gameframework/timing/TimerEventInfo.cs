/*
 * Bundles one Started, Stopped, Finished and Updated callback field into a single struct value.
 */
namespace framework.gameframework.timing {
    public struct TimerEventInfo {
        public Started started_delegate;
        public Stopped stopped_delegate;
        public Finished finished_delegate;
        public Updated updated_delegate;
    }
}
