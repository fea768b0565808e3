namespace framework.events
{
    /// <summary>
    /// Marks an object that raises events, such as a HUD.
    /// </summary>
    public interface IEventSender
    {
    }
}
