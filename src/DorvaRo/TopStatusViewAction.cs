/*
 * Action bound to the status bar; it lists no notification names, and HandleNotification only
 * caches the bound view the first time it runs.
 */
using System.Collections.Generic;

namespace DorvaRo
{

    public class TopStatusViewAction : BaseViewAction
    {
        private TopStatusView _view;

        public TopStatusViewAction() : base() {}

        override public void HandleNotification(NotificationData notification)
        {
            if (_view == null)
            {
                _view = (TopStatusView)ViewComponent;
            }
        }

        override public List<string> ListNotificationString()
        {
            return new List<string>();
        }
    }
}
