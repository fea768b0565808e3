namespace framework.events
{
    /// <summary>
    /// Base event that holds its sender; subclasses fix the type and the category.
    /// </summary>
    public abstract class Event : IEvent
    {
        private readonly IEventSender sender;

        ///////////////// IEvent

        /// <summary>
        /// Has the event been handled by an EventHandler receiver?
        /// </summary>
        public bool Handled { get; set; }

        /// <summary>
        /// Returns the event type identifier
        /// </summary>
        public abstract int EventType { get; }

        /// <summary>
        /// Returns the event category set id, can bee a main or sub category id
        /// </summary>
        public abstract EventCategory EventCategory { get; }


        public IEventSender Sender => sender;


        protected Event(IEventSender s)
        {
            sender = s;
        }

        /// <summary>
        /// Only events that implement IConsumable count as consumed; a handled event of another
        /// kind keeps propagating.
        /// </summary>
        public static bool isConsumed(IEvent evt)
        {
            return evt is IConsumable && evt.Handled;
        }
    }
}
