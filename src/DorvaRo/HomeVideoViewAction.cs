/*
 * Opens the home video view and feeds it navigation data in two notification steps.
 * "OpenHomeVideoView" closes open views of the VIEW type, opens "HomeVideoView", stores request
 * data on its view info and then re-sends the same payload as "SetHomeVideoViewData". That second
 * handler fetches nav info for the item's nav url through CommonNavProxy, and its callback
 * broadcasts the left and right nav lists to other listeners. The payload is an object array whose
 * first element is a HeadNavItemData or a CommonNavLeftData and whose optional second element is a
 * nav id string. Both types take matching paths, except that only the head-nav path also updates
 * the top nav's selected id.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DorvaRo
{
    public class HomeVideoViewAction : BaseViewAction
    {
        /// <summary>
        /// Set from ViewComponent after the view opens and used by the proxy callbacks to store the
        /// chosen nav id; it stays null until an OpenHomeVideoView payload with a recognised first
        /// element has been handled.
        /// </summary>
        private HomeVideoView _view;

        public override void HandleNotification(NotificationData notification)
        {
            switch (notification.Name)
            {
                case "OpenHomeVideoView":

                    // Open views of the VIEW type are closed before this view is opened.
                    App.UIMgr.CloseViewWithoutOpen(UIManager.VIEW_TYPE.VIEW);
                    if (((object[])notification.Data)[0] is HeadNavItemData)
                    {
                        HeadNavItemData itemData = (HeadNavItemData)((object[])notification.Data)[0];
                        ViewInfo currentViewInfoMeta = App.UIMgr.OpenView("HomeVideoView");
                        // The optional second element is passed through as a nav id string; for
                        // example { item, "12" } binds "12", while { item } binds null.
                        if (((object[])notification.Data).Length > 1)
                        {
                            currentViewInfoMeta.SetBindRequestData(itemData.type, itemData.subtype, itemData.url, (string)((object[])notification.Data)[1], null, null);
                        }
                        else
                        {
                            currentViewInfoMeta.SetBindRequestData(itemData.type, itemData.subtype, itemData.url, null, null, null);
                        }
                        // Cached after OpenView so the later proxy callback can reach the view's
                        // CurrentViewOnfo.
                        _view = (HomeVideoView)ViewComponent;
                    }
                    else if (((object[])notification.Data)[0] is CommonNavLeftData)
                    {
                        CommonNavLeftData itemData = (CommonNavLeftData)((object[])notification.Data)[0];
                        ViewInfo currentViewHomeMeta = App.UIMgr.OpenView("HomeVideoView");
                        if (((object[])notification.Data).Length > 1)
                        {
                            currentViewHomeMeta.SetBindRequestData(itemData.type, itemData.subtype, itemData.url, (string)((object[])notification.Data)[1], null, null);
                        }
                        else
                        {
                            currentViewHomeMeta.SetBindRequestData(itemData.type, itemData.subtype, itemData.url, null, null, null);
                        }
                        _view = (HomeVideoView)ViewComponent;
                    }
                    // Sent even when the first element matched neither type; the
                    // SetHomeVideoViewData handler then ignores that payload too.
                    App.Notifier.SendNotification("SetHomeVideoViewData", (object[])notification.Data);
                    break;
                case "SetHomeVideoViewData":
                    if (((object[])notification.Data)[0] is HeadNavItemData)
                    {
                        HeadNavItemData itemData = (HeadNavItemData)((object[])notification.Data)[0];
                        ViewInfo topViewInfo = App.UIMgr.GetTopStackView();
                        topViewInfo.SetBindRequestData(itemData.nav_id,"SetHeadNavSelectNavID", false, false); // refresh TopNav 's selected item
                        // Forwards the unchanged payload to the center-column listener and sends
                        // an empty string to the category-nav listener before the nav request
                        // starts.
                        App.Notifier.SendNotification("OpenChannelColumnCenterViewByType", (object[])notification.Data);
                        App.Notifier.SendNotification("CallCategoryNavProxyBack", string.Empty);
                        // The callback passes a null result straight on to the left column and
                        // stops, so none of the nav id logic runs for it.
                        App.ProxyMgr.GetProxy<CommonNavProxy>().GetCommonNavInfo(itemData.url.nav,
                        (CommonNavItemVO vos) =>
                        {
                            if (vos == null)
                            {
                                App.Notifier.SendNotification("CallChannelColumnLeftProxyBack", vos);
                                return;
                            }
                            // "-1000" marks that no nav id came with the payload; only a non-empty
                            // second element replaces it, so { item } and { item, "" } keep
                            // "-1000" while { item, "7" } gives "7".
                            string nav_id = "-1000";
                            if (((object[])notification.Data).Length > 1)
                            {
                                string tempNavId = (string)((object[])notification.Data)[1];
                                if (!string.IsNullOrEmpty(tempNavId))
                                {
                                    nav_id = tempNavId;
                                }
                            }
                            // With no supplied id, the first left nav entry becomes the view's
                            // current nav id, but the broadcast below still carries "-1000" rather
                            // than that entry's id.
                            if (nav_id == "-1000")
                            {
                                if (vos.data.left_nav.Length > 0)
                                {
                                    _view.CurrentViewOnfo.SetCurrentNavId(vos.data.left_nav[0].nav_id);
                                }
                                else
                                {
                                    // An empty left nav list only logs an error; both
                                    // notifications below are still sent.
                                    Debug.LogError("vos.data.left_nav.Length  == 0 ");
                                }
                            }
                            // The left column gets the whole response plus the resolved id, while
                            // the market category listener gets only the right nav list.
                            App.Notifier.SendNotification("CallChannelColumnLeftProxyBack", vos, nav_id);
                            App.Notifier.SendNotification("MarketCategorySeries", vos.data.right_nav);
                        });
                    }
                    else if (((object[])notification.Data)[0] is CommonNavLeftData)
                    {
                        // Same flow as the head-nav branch, except the top nav's selected id is
                        // not updated.
                        CommonNavLeftData itemData = (CommonNavLeftData)((object[])notification.Data)[0];
                        App.Notifier.SendNotification("OpenChannelColumnCenterViewByType", (object[])notification.Data);
                        App.Notifier.SendNotification("CallCategoryNavProxyBack", string.Empty);
                        App.ProxyMgr.GetProxy<CommonNavProxy>().GetCommonNavInfo(itemData.url.nav,
                        (CommonNavItemVO vos) =>
                        {
                            // Same null response and nav id resolution as the head-nav branch.
                            if (vos == null)
                            {
                                App.Notifier.SendNotification("CallChannelColumnLeftProxyBack", vos);
                                return;
                            }
                            string nav_id = "-1000";
                            if (((object[])notification.Data).Length > 1)
                            {
                                string tempNavId = (string)((object[])notification.Data)[1];
                                if (!string.IsNullOrEmpty(tempNavId))
                                {
                                    nav_id = tempNavId;
                                }
                            }
                            if (nav_id == "-1000")
                            {
                                if (vos.data.left_nav.Length > 0)
                                {
                                    _view.CurrentViewOnfo.SetCurrentNavId(vos.data.left_nav[0].nav_id);
                                }
                                else
                                {
                                    Debug.LogError("vos.data.left_nav.Length  == 0 ");
                                }
                            }
                            App.Notifier.SendNotification("CallChannelColumnLeftProxyBack", vos, nav_id);
                            App.Notifier.SendNotification("MarketCategorySeries", vos.data.right_nav);
                        });
                    }
                    break;
            }
        }

        /// <summary>
        /// Subscribes this action to exactly the two notification names handled above.
        /// </summary>
        public override List<string> ListNotificationString()
        {
            List<string> list = new List<string>();
            list.Add("OpenHomeVideoView");
            list.Add("SetHomeVideoViewData");
            return list;
        }
    }
}
