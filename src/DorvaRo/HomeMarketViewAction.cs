/*
 * Opens the market page and loads its navigation. "OpenHomeMarketView" closes the current view,
 * opens HomeMarketView with request data from a header item, and then re-sends the same payload as
 * "SetHomeMarketViewData". That case stores the nav id on the top view, opens the channel column,
 * resets the category panel, and fetches nav info. The fetch callback fans the left, top and right
 * nav arrays out to other views' notifications.
 */
using DataInfo;
using System;
using System.Collections.Generic;

namespace DorvaRo
{
    public class HomeMarketViewAction : BaseViewAction
    {
        HomeMarketView _view = null;
        #region Action
        public override void HandleNotification(NotificationData notification)
        {
            switch (notification.Name)
            {
                case "OpenHomeMarketView":
                    App.UIMgr.CloseViewWithoutOpen(UIManager.VIEW_TYPE.VIEW);
                    // Data[0] is the header item. An optional string in Data[1] becomes the last
                    // request argument, and null is passed when it is absent.
                    HeadNavItemData headItemData = (HeadNavItemData)((object[])notification.Data)[0];

                    ViewInfo topView = App.UIMgr.OpenView("HomeMarketView", null, false, false);
                    if(((object[])notification.Data).Length>1)
                    {
                        topView.SetBindRequestData(headItemData.type, headItemData.subtype, headItemData.url, (string)((object[])notification.Data)[1]);
                    }else
                    {
                        topView.SetBindRequestData(headItemData.type, headItemData.subtype, headItemData.url, null);
                    }
                    // _view is assigned only in this case, and the fetch callback below
                    // dereferences it, so this case must run before that callback fires.
                    _view = (HomeMarketView)ViewComponent;
                    App.Notifier.SendNotification("SetHomeMarketViewData", (object[])notification.Data);
                    break;
                case "SetHomeMarketViewData":
                    HeadNavItemData headItemData2 = (HeadNavItemData)((object[])notification.Data)[0];
                    ViewInfo topViewInfo = App.UIMgr.GetTopStackView();
                    topViewInfo.SetBindRequestData(headItemData2.nav_id, "SetHeadNavSelectNavID", false, false);
                    // The empty URL sent next makes MarketCategorySeriesViewAction hide its panel
                    // without fetching anything.
                    App.Notifier.SendNotification("OpenChannelColumnCenterViewByType", (object[])notification.Data);

                    //切换市场界面的Category数据
                    App.Notifier.SendNotification("CallCategoryNavProxyBack", string.Empty);
                    App.ProxyMgr.GetProxy<CommonNavProxy>().GetCommonNavInfo(headItemData2.url.nav, (vos) =>
                    {
                        // A null response forwards null to the left column and stops.
                        if (vos == null)
                        {
                            App.Notifier.SendNotification("CallChannelColumnLeftProxyBack", vos);
                            return;
                        }
                        // When the left nav is not empty, the id of its first entry becomes the
                        // view's current nav id.
                        if (vos.data.left_nav.Length > 0)
                        {
                            //通过服务器给系统默认显示的第一个二级导航的nav_id,有可能默认显示“推荐”，有可能默认显示“应用商店”
                            _view.CurrentViewOnfo.SetCurrentNavId(vos.data.left_nav[0].nav_id);
                        }
                        else
                        {
                            UnityEngine.Debug.LogError("vos.data.left_nav.Length  == 0 ");
                        }
                        // The notifications are sent even when left_nav is empty; only the
                        // default nav id is skipped.
                        App.Notifier.SendNotification("CallChannelColumnLeftProxyBack", vos);
                        App.Notifier.SendNotification("CallMarketNavProxyBack", vos.data.top_nav);
                        App.Notifier.SendNotification("MarketCategorySeries", vos.data.right_nav);
                        
                    });
                    break;
            }
        }

        public override List<string> ListNotificationString()
        {
            List<String> eventNameList = new List<String>();
            eventNameList.Add("OpenHomeMarketView");
            eventNameList.Add("SetHomeMarketViewData");
            return eventNameList;
        }
        #endregion
    }
}
