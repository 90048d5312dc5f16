/*
 * Passes the CommonNavLeftData array from "CallRecommandLeftProxyBack" to RecommandLeftView, and
 * does nothing while no view has been bound.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DorvaRo
{
    /// <summary>
    /// Implement the behaviors for RecommandLeftView
    /// </summary>
    public class RecommandLeftViewAction : BaseViewAction
    {
        RecommandLeftView _view;

        public override void HandleNotification(NotificationData notification)
        {
            if (ViewComponent != null)
            {
                _view = (RecommandLeftView)ViewComponent;
            }

            switch (notification.Name)
            {
                case "CallRecommandLeftProxyBack":
                    if (null == _view)
                    {
                        return;
                    }
                    // The first payload element must be the array itself; a null array makes the
                    // view hide all its items.
                    CommonNavLeftData[] datas=(CommonNavLeftData[])((object[])notification.Data)[0];
                    _view.SetItemContent(datas);
                    break;
            }
        }

        public override List<string> ListNotificationString()
        {
            List<string> list = new List<string>();
            list.Add("CallRecommandLeftProxyBack");
            return list;
        }
    }
}
