/*
 * Routes bottom-bar notifications to the BottomView: it closes the top popup or view on a back
 * press and forwards back-button visibility to the view. The view is taken from ViewComponent when
 * that is set, otherwise from the GameObject sent with OpenBottomView.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DorvaRo
{
    public class BottomViewAction : BaseViewAction
    {
        private BottomView _view;
        public override void HandleNotification(NotificationData notification)
        {
            if (_view == null)
            {
                _view = (BottomView)ViewComponent;
            }
            switch (notification.Name)
            {
                case "OpenBottomView":
                    if (_view == null)
                    {
                        // Data is expected to be an object array whose first element is the bottom
                        // bar's GameObject.
                        _view = ((notification.Data as object[])[0] as GameObject).GetComponent<BottomView>();

                        _view.Init(true, false, null);
                    }
                    break;
                case "CloseBottomBackBtn":

                    // On these home tabs a back press does nothing.
                    if (App.UIMgr.IsViewShow("RecommandView") ||
                        App.UIMgr.IsViewShow("HomeVideoView") ||
                        App.UIMgr.IsViewShow("HomeMarketView") ||
                        App.UIMgr.IsViewShow("HomeLocalView"))
                    {
                        return;
                    }

                    // An open popup is closed in preference to the current view, so one press
                    // closes one layer.
                    if (App.UIMgr.HasPopupOpen)
                    {
                        App.UIMgr.ClosePopup();
                    }
                    else
                    {
                        App.UIMgr.CloseView();
                    }
                    break;
                case "BindBackButtonState":
                    if (_view == null)
                    {
                        return;
                    }
                    // Data[0] carries the show flag; the notification is ignored until the view
                    // has been found.
                    _view.SetBackBtnState((bool)(notification.Data as object[])[0]);
                    break;
            }
        }

        public override List<string> ListNotificationString()
        {
            return new List<string>() {
                    "OpenBottomView",
                    "CloseBottomBackBtn",
                    "BindBackButtonState",
            };
        }

    }
}
