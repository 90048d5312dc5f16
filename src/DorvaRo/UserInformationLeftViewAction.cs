/*
 * Action paired with UserInformationLeftView. It lists no notification names, and its handler does
 * nothing with any notification it is given.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using RallaNia;
using DorvaRo;

namespace DorvaRo
{
    public class UserInformationLeftViewAction : BaseViewAction
    {
        private UserInformationLeftView _view;

        public override void HandleNotification(NotificationData notification)
        {
        }

        public override List<string> ListNotificationString()
        {
            return new List<string>();
        }

    }
}
