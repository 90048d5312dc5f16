/*
 * Passes the ClearCache notification to the cache view, which asks PlayViewDataController to clean
 * the application cache. The view is taken from ViewComponent on first use and kept.
 */
using System.Collections.Generic;
using Horizon;
using UnityEngine;

namespace DorvaRo
{
    /// <summary>
    /// 缓存详细界面行为处理方法
    /// </summary>
    public class CacheDetailViewAction : BaseViewAction
    {
        private CacheDetailView _view;

        public CacheDetailViewAction()
            : base()
        {
        }

        public override void HandleNotification(NotificationData notification)
        {
            switch (notification.Name)
            {
                case "ClearCache":
                    if (_view == null)
                    {
                        _view = (CacheDetailView)ViewComponent;
                    }
                     // The label changes only later, when the Android callback reports success.
                     _view.ClearCache();
                    break;
            }
        }

        public override List<string> ListNotificationString()
        {
            return new List<string> {
                                      "ClearCache"
                                    };
        }

    }
}
