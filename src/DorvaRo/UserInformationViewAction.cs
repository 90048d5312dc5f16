/*
 * Handles "OpenUserInformationView" by closing any open popup, opening the view by name and
 * tagging it with content type data. It is the only notification name this action lists.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using RallaNia;
using DorvaRo;

namespace DorvaRo
{
    public class UserInformationViewAction : BaseViewAction
    {
        private UserInformationView _view;

        public override void HandleNotification(NotificationData notification)
        {
            switch (notification.Name)
            {
                case "OpenUserInformationView":
                    // The popup is closed before OpenView, so the two are not open at the same
                    // time.
                    if (App.UIMgr.HasPopupOpen)
                    {
                        App.UIMgr.ClosePopup();
                    }
                    ViewInfo viewInfo = App.UIMgr.OpenView("UserInformationView");
                    // Tags the opened view as ClientContent (-1) with subtype History (2).
                    viewInfo.SetHorizonalVersionData((int)GlobalContentype.ClientContent, (int) GlobalContentSubtype.History);
                    // Init runs only when _view holds a view; otherwise the view just opens.
                    if (_view!=null)
                    {
                        _view.Init();
                    }
                    break;
            }
        }

        public override List<string> ListNotificationString()
        {
            return new List<string>()
            {
                "OpenUserInformationView"
            };
        }
    }
}
