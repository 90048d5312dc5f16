/*
 * Action paired with the brightness detail view through RegisterAction. It lists no notification
 * names, and its handler does nothing.
 */
using Horizon;
using System.Collections.Generic;
using UnityEngine;

namespace DorvaRo
{
    /// <summary>
    /// 亮度设置详细界面行为处理方法
    /// </summary>
    public class LightDetailViewAction : BaseViewAction
    {
        private LightDetailView _view;

        public LightDetailViewAction()
            : base()
        {
        }

        public override void HandleNotification(NotificationData notification)
        {
        }

        public override List<string> ListNotificationString()
        {
           return new List<string>();
        }

    }
}
