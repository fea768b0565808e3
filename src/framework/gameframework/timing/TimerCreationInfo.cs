namespace framework.gameframework.timing {
    /// <summary>
    /// What a new timer starts from: its length in seconds, whether it runs at once, what it does
    /// when it finishes and whom it tells.
    /// </summary>
    public struct TimerCreationInfo {
        public float start_time;
        public bool start_on_creation;
        public TimerFinishedBehaviour finish_behaviour;
        public Finished finished_delegate;
    }
}
