namespace framework.utilities.patterns.fsm {
    /// <summary>
    /// Base of the states a state machine moves between.
    /// </summary>
    public abstract class FSMState {
    }
}
