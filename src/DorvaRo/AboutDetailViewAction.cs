/*
 * Handles CloseAboutDetailView by flagging the view as closed from a button and then closing the
 * current popup. That order lets the view's OnClose see the flag and send FreshFocus.
 */
using Horizon;
using System.Collections.Generic;
using UnityEngine;

namespace DorvaRo
{
    public class AboutDetailViewAction : BaseViewAction
    {
        private AboutDetailView _view;

        public AboutDetailViewAction()
            : base()
        {
        }

        public override void HandleNotification(NotificationData notification)
        {
            switch (notification.Name)
            {
                case "CloseAboutDetailView":
                    // The view is taken from ViewComponent on first use and kept afterwards.
                    if (_view == null)
                    {
                        _view = (AboutDetailView)ViewComponent;
                    }

                    _view.SetIsFromButton(true);
                    App.UIMgr.ClosePopup();
                    break;
            }
        }

        public override List<string> ListNotificationString()
        {
            return new List<string> {
                                      "CloseAboutDetailView"
                                    };
        }

    }
}
