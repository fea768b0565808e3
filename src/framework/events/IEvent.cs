/*
 * Describes an event: a settable handled flag, an integer type, a category and a sender.
 */
namespace framework.events
{
  public interface IEvent
  {
    bool Handled { get; set; }
    int EventType { get; }
    EventCategory EventCategory { get; }
    IEventSender Sender { get; }
  }
}
