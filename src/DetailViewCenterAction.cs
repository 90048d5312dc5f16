/*
 * Routes a tapped list or nav item to the detail page for its content type. A
 * DetailViewCenterProcess notification carries the item as the first element of its data array.
 * The item's numeric type string is looked up in a fixed table of open-view notification names,
 * and the matching name is sent with the item as its payload. When the network is unreachable, the
 * network error view opens instead.
 */
using UnityEngine;
using System.Collections.Generic;
using DorvaRo;

public class DetailViewCenterAction : BaseViewAction
{
    /// <summary>
    /// Maps each content type code to the notification that opens its detail page; codes 6 and 7
    /// both open the game page.
    /// </summary>
    private Dictionary<int, string> _DetailViewPair;
    public DetailViewCenterAction()
        : base()
    {
        _DetailViewPair = new Dictionary<int, string>();
        _DetailViewPair.Add(1, "OpenOnlineMovieDetailView");
        _DetailViewPair.Add(2, "OpenPanoramaPictureDetailView");
        _DetailViewPair.Add(3, "OpenPanoramaRoamDetailView");
        _DetailViewPair.Add(4, "OpenOnline360MovieDetailView");
        _DetailViewPair.Add(5, "OpenLiveDetailView");
        _DetailViewPair.Add(6, "OpenGameDetailView");
        _DetailViewPair.Add(7, "OpenGameDetailView");
        _DetailViewPair.Add(8, "OpenTopicDetailView");
    }

    public override void HandleNotification(NotificationData notification)
    {
        switch (notification.Name)
        {
            case "DetailViewCenterProcess":
                // Checked before the payload is read, so no detail page opens while offline.
                if (!Services.PublicService.IsNetWorkReachable())
                {
                    App.Notifier.SendNotification("OpenNetErrorViewAction");
                    return;
                }

                if (((object[])notification.Data)[0] is CommonListItemVO)
                {
                    CommonListItemVO itemData = (CommonListItemVO)((object[])notification.Data)[0];
                    // int.Parse throws FormatException on a non-numeric type such as "abc", before
                    // any lookup happens; "6" gives 6 and sends OpenGameDetailView.
                    int type = int.Parse(itemData.type);
                    if (this._DetailViewPair.ContainsKey(type))
                    {
                        App.Notifier.SendNotification(this._DetailViewPair[type], itemData);
                    }
                    else if (type == (int)CommonListType.Live)
                    {
                        // Reached only for codes missing from the table; it shows a one-button
                        // popup whose callback does nothing, and list-item codes matching none of
                        // the three checks are dropped without any message.
                        App.UIMgr.ShowConfirmationOkCancel(string.Empty, "                 敬请期待  ", true, BasePopupView.PopupView_Type.OK, string.Empty, string.Empty, delegate(BasePopupView.CALLBACK_BUTTON btn, object obj) { });
                    }
                    else if (type == (int)CommonListType.HTML5)
                    {
                        App.UIMgr.ShowConfirmationOkCancel(string.Empty, "                 HTML5请到竖版浏览  ", true, BasePopupView.PopupView_Type.OK, string.Empty, string.Empty, delegate(BasePopupView.CALLBACK_BUTTON btn, object obj) { });
                    }
                }
                else if (((object[])notification.Data)[0] is CommonNavLeftData)
                {
                    CommonNavLeftData itemData = (CommonNavLeftData)((object[])notification.Data)[0];
                    int type = int.Parse(itemData.type);
                    if (this._DetailViewPair.ContainsKey(type))
                    {
                        App.Notifier.SendNotification(this._DetailViewPair[type], itemData);
                    }
                    else
                    {
                        // Unlike the list-item branch, an unknown type from a nav item is logged
                        // rather than ignored.
                        Debug.LogError("_DetailViewPair not exist type : " + itemData.type);
                    }
                }
                break;
            default:
                break;

        }

    }
    public override List<string> ListNotificationString()
    {
        return new List<string> { "DetailViewCenterProcess"};
    }
}
