/*
 * An Event subclass built from a name alone, plus a NotificationDefines class with no members.
 */
namespace DorvaRo
{
    public class NotificationEvent : Event
    {
        public NotificationEvent(string name)
            : base(name){ }
    }
    public class NotificationDefines
    {
        public NotificationDefines()
        {
        }
    }
}
