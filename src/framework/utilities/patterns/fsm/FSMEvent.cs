namespace framework.utilities.patterns.fsm {
    /// <summary>
    /// Base of the events that trigger a state machine's transitions.
    /// </summary>
    public abstract class FSMEvent {
    }
}
