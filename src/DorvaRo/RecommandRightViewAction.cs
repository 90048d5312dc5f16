/*
 * Binds an action to RecommandRightView that listens for no notifications and only caches the view
 * component when it is called.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DorvaRo
{
    /// <summary>
    /// Implement the behaviors for RecommandRightView
    /// </summary>
    public class RecommandRightViewAction : BaseViewAction
    {
        private RecommandRightView _view;

        public override void HandleNotification(NotificationData notification)
        {
            if (ViewComponent != null)
            {
                _view = (RecommandRightView)ViewComponent;
            }
            if(null==_view)
            {
            }
        }

        public override List<string> ListNotificationString()
        {
            // An empty list means no notification is routed to this action.
            return new List<string>();
        }
    }
}
