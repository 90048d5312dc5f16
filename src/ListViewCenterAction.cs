using System.Collections.Generic;
using DorvaRo;
using UnityEngine;

/// <summary>
/// Opens the list page for a list item or a left-nav entry: the paged list of the entry, and
/// the category list of its navigation document on the left.
/// </summary>
public class ListViewCenterAction : BaseViewAction
{
    public const string LIST_VIEW = "ListView";

    public override void HandleNotification(NotificationData notification)
    {
        switch (notification.Name)
        {
            case "ListViewCenterProcess":
            case "OpenListView":
                // When offline, only the network error view opens, as for a detail page.
                if (!Services.PublicService.IsNetWorkReachable())
                {
                    App.Notifier.SendNotification("OpenNetErrorViewAction");
                    return;
                }
                // Data[0] is a list item or a left-nav entry; the optional Data[1] is the nav id
                // of the category to mark.
                object[] args = (object[])notification.Data;
                string type;
                string subtype;
                CommonNavItemUrlVO url;
                if (args[0] is CommonListItemVO)
                {
                    CommonListItemVO item = (CommonListItemVO)args[0];
                    type = item.type;
                    subtype = item.subtype;
                    url = item.url;
                }
                else
                {
                    CommonNavLeftData navData = (CommonNavLeftData)args[0];
                    type = navData.type;
                    subtype = navData.subtype;
                    url = navData.url;
                }
                string currentNavId = args.Length > 1 ? (string)args[1] : null;
                ViewInfo viewInfo = App.UIMgr.OpenView(LIST_VIEW);
                viewInfo.SetBindRequestData(type, subtype, url, currentNavId);
                App.Notifier.SendNotification("OpenChannelColumnCenterViewByType", args[0]);
                if (string.IsNullOrEmpty(url.nav))
                {
                    App.Notifier.SendNotification("SetLeftListCategoryDisable");
                    return;
                }
                int currentId = string.IsNullOrEmpty(currentNavId) ? 0 : int.Parse(currentNavId);
                App.ProxyMgr.GetProxy<CommonNavProxy>().GetCommonNavInfo(url.nav, (CommonNavItemVO vos) =>
                {
                    if (vos == null || vos.data == null || vos.data.left_nav == null)
                    {
                        App.Notifier.SendNotification("SetLeftListCategoryDisable");
                        return;
                    }
                    App.Notifier.SendNotification("CallLeftListCategoryProxyBack", vos, currentId);
                });
                break;
        }
    }

    public override List<string> ListNotificationString()
    {
        return new List<string>() { "ListViewCenterProcess", "OpenListView" };
    }
}
