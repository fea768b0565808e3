namespace framework.utilities.patterns.observer {
    /// <summary>
    /// Marks a subject that observers are notified by.
    /// </summary>
    public interface ISubject {
    }
}
