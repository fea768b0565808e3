namespace framework.events
{
    /// <summary>
    /// Marks an event that stops at the first handler that handles it.
    /// </summary>
    public interface IConsumable
    {
    }
}
