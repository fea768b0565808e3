using System;

#nullable enable
namespace framework.events
{
    /// <summary>
    /// A fixed-size ring buffer holding up to channels events; one spare slot keeps head == tail
    /// meaning empty.
    /// </summary>
    public class EventQueue
    {
        private Guid guid;
        private IEvent[] queue;
        private int tail;
        private int head;
        private int max_channels;
        
        public Guid QueueID => guid;
        public bool IsEmpty => head == tail;
        public int MaxChannels => max_channels;


        public EventQueue(int channels)
        {
            guid = Guid.NewGuid();
            queue = new IEvent[channels + 1];
            tail = head = 0;
            max_channels = channels;
        }

        /// <param name="evt">Incoming event</param>
        public void enqueue(IEvent evt)
        {
            enqueue(evt, null);
        }

        ///<summary>
        /// Adds the incoming event to the queue if predicate return true for all queued events and the incoming event
        ///</summary>
        ///
        /// <param name="evt">Incoming event</param>
        /// <param name="predicate">first argument is always the incoming event and the second is a queued event</param>
        public void enqueue(IEvent evt, Func<IEvent, IEvent, bool>? predicate)
        {
            // The predicate can veto enqueuing, for example to drop duplicates; it is checked
            // against every queued event.
            if (predicate != null)
            {
                for (int i = head; i != tail; i = (i + 1) % queue.Length)
                {
                    if (!predicate(evt, queue[i]))
                    {
                        return;
                    }
                }
            }
            
            // Once every channel is taken, the incoming event is dropped.
            if ((tail + 1) % queue.Length == head)
            {
                return;
            }

            queue[tail] = evt;
            tail = (tail + 1) % queue.Length;
        }

        public IEvent? getNextEvent()
        {
            if (head == tail)
            {
                return null;
            }
            
            var evt = queue[head];
            head = (head + 1) % queue.Length;

            return evt;
        }
    }
}
