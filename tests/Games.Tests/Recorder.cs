/*
 * Collects every notification whose name is in the list given at construction. It registers itself
 * with App.Notifier as soon as it is built, so tests can later read Received in arrival order and
 * pick out arguments with Arg.
 */
using System.Collections.Generic;

namespace Games.Tests
{
    /// <summary>
    /// Records the notifications it lists with their arguments, beside the program's own
    /// actions.
    /// </summary>
    internal class Recorder : BaseViewAction
    {
        private List<string> _names;
        public List<NotificationData> Received = new List<NotificationData>();

        public Recorder(params string[] names)
        {
            _names = new List<string>(names);
            App.Notifier.RegisterAction(this);
        }

        public override void HandleNotification(NotificationData notification)
        {
            Received.Add(notification);
        }

        public override List<string> ListNotificationString()
        {
            return _names;
        }

        /// <summary>
        /// Treats the notification's Data as an object array, so any other kind of data throws on
        /// the cast.
        /// </summary>
        public object Arg(int index, int argIndex = 0)
        {
            return ((object[])Received[index].Data)[argIndex];
        }
    }
}
