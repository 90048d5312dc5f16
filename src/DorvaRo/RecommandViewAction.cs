/*
 * Opens the recommendation view and loads its data in two notification steps. "OpenRecommandView"
 * closes open views of the VIEW type, opens "RecommandView", stores the HeadNavItemData on its
 * view info under "SetRecommandData" and re-sends the payload as that notification.
 * "SetRecommandData" marks the head nav item as selected, asks the center details for the item's
 * contents with "0", and fetches nav info whose left nav list is sent to the left column.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DorvaRo
{
    /// <summary>
    /// Implement the behaviors for RecommandView
    /// </summary>
    public class RecommandViewAction : BaseViewAction
    {
        RecommandView _view;

        public override void HandleNotification(NotificationData notification)
        {
            // Takes the component when none is cached or a new one is present; a null component
            // leaves _view null.
            if (_view == null || ViewComponent!=null)
            {
                _view = (RecommandView)ViewComponent;
            }

            switch (notification.Name)
            {
                case "OpenRecommandView":
                    App.UIMgr.CloseViewWithoutOpen(UIManager.VIEW_TYPE.VIEW);
                    HeadNavItemData navItemData = (HeadNavItemData)((object[])notification.Data)[0];
                    ViewInfo currentViewInfo= App.UIMgr.OpenView("RecommandView");
                    currentViewInfo.SetBindRequestData(navItemData, "SetRecommandData", true, true);
                    // Repeated after OpenView so _view reflects the component present once the
                    // view is open.
                    if (_view == null || ViewComponent != null)
                    {
                        _view = (RecommandView)ViewComponent;
                    }
                    App.Notifier.SendNotification("SetRecommandData", (object[])notification.Data);
                    break;
                case "SetRecommandData":
                    // The first payload element must be a HeadNavItemData; this handler has no
                    // branch for other types.
                    HeadNavItemData itemData = (HeadNavItemData)((object[])notification.Data)[0];

                    ViewInfo topViewInfo = App.UIMgr.GetTopStackView();
                    topViewInfo.SetBindRequestData(itemData.nav_id,"SetHeadNavSelectNavID", false, false); // refresh TopNav 's selected item

                    App.Notifier.SendNotification("CallCenterMainDetailsProxyStart", itemData.url.contents,"0");
                    App.ProxyMgr.GetProxy<CommonNavProxy>().GetCommonNavInfo(itemData.url.nav,
                    (CommonNavItemVO vo) =>
                    {
                        // Only a response with data reaches the left column; otherwise the nav url
                        // is logged and nothing is sent.
                        if (vo != null && vo.data != null)
                        {
                            App.Notifier.SendNotification("CallRecommandLeftProxyBack", vo.data.left_nav);
                        }
                        else
                        {
                            Debug.LogError("url = " + itemData.url.nav + ", is not right!");
                        }
                    });
                    break;
            }
        }

        public override List<string> ListNotificationString()
        {
            // Subscribes this action to exactly the two notification names handled above.
            List<string> list = new List<string>();
            list.Add("OpenRecommandView");
            list.Add("SetRecommandData");
            return list;
        }
    }
}
