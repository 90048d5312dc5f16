/*
 * Routes two notifications to the bound UserInformationCenterView. "UserPage" passes a pair of
 * numbers to ReadByPage, and "ResetPage" calls ResetPage. The view is taken from ViewComponent on
 * the first notification and cached.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using RallaNia;
using BestHTTP;
using DorvaRo;

namespace DorvaRo
{
    public class UserInformationCenterViewAction : BaseViewAction
    {
        private UserInformationCenterView _view;

        public override void HandleNotification(NotificationData notification)
        {
            // The view is cast once and then reused by later notifications.
            if (_view == null)
            {
                _view = (UserInformationCenterView) ViewComponent;
            }
            switch (notification.Name)
            {
                case "UserPage":
                    // Data must be an object array whose first two entries are boxed ints; any
                    // other shape makes the cast or unboxing throw.
                    _view.ReadByPage((int) ((object[]) notification.Data)[0], (int) ((object[]) notification.Data)[1]);
                    break;
                case "ResetPage":
                    if (_view != null)
                    {
                        _view.ResetPage();
                    }
                    break;
            }
        }


        public override List<string> ListNotificationString()
        {
            return new List<string>()
            {
                "UserPage",
                "ResetPage",
            };
        }
    }
}
