/*
 * Routes a click on a column nav entry to the list or details view that fits the entry's content
 * type. The payload's first element may be a HeadNavItemData, CommonNavLeftData or
 * CommonListItemVO; its type, subtype, URL and title are copied out, along with the page for a
 * list item. The numeric type then decides which mutually exclusive section view to show and which
 * proxy start and filter notifications to send.
 */
using System.Collections.Generic;
using Horizon;
using DorvaRo;
using UnityEngine;

public class ChannelColumnCenterAction : BaseViewAction
{
    public ChannelColumnCenterAction()
        : base()
    { }
    public override void HandleNotification(NotificationData notification)
    {
        switch (notification.Name)
        {
            case "OpenChannelColumnCenterViewByType"://点击了中间竖栏按钮
                // Defaults used when the first element is none of the three known types;
                // navCurrentPage stays 0 for anything other than a CommonListItemVO.
                string navtype = "-5";
                string navurl = string.Empty;
                string navsubtype = "-1";
                string navtitle = string.Empty;
                int navCurrentPage = 0;
                if (((object[])notification.Data)[0] is HeadNavItemData)
                {
                    HeadNavItemData hnvControlData = (HeadNavItemData)((object[])notification.Data)[0];
                    navtype = hnvControlData.type;
                    navurl = hnvControlData.url.contents;
                    navtitle = hnvControlData.url.nav;
                    navsubtype = hnvControlData.subtype;
                   
                }
                else if (((object[])notification.Data)[0] is CommonNavLeftData)
                {
                    CommonNavLeftData cnvldControlData = (CommonNavLeftData)((object[])notification.Data)[0];
                    navtype = cnvldControlData.type;
                    navurl = cnvldControlData.url.contents;
                    navtitle = cnvldControlData.url.nav;
                    navsubtype = cnvldControlData.subtype;
                   
                }
                else if (((object[])notification.Data)[0] is CommonListItemVO)
                {
                    CommonListItemVO clivoControlData = (CommonListItemVO)((object[])notification.Data)[0];
                    navtype = clivoControlData.type;
                    navsubtype = clivoControlData.subtype;
                    navurl = clivoControlData.url.contents;
                    navtitle = clivoControlData.url.nav;
                    navCurrentPage = clivoControlData.clientCurrentPage;
                }

                // int.Parse throws on a non-numeric type. The subtype is parsed only after the
                // ClientContent check succeeds, so other types may carry any subtype string.
                int type = int.Parse(navtype);
				if (type == (int)GlobalContentype.CollumnNav||type == (int)GlobalContentype.Category||type==(int)GlobalContentype.Bangdan){//榜单分类列表和游戏(游戏榜单) /VR游戏(3DVR)榜单

                    // These types request the list with subtype -1. Category and CollumnNav set
                    // the right list filter from the title, while Bangdan sends the title to the
                    // category nav instead.
                    App.UIMgr.ShowMutexSectionView("ListDetailsView", "MainDetailsView", "HomeMarketView");
                    App.Notifier.SendNotification("CallMainListDetailsViewProxyStart", navurl, type, -1, navCurrentPage);
                    if (type == (int)GlobalContentype.Category||type == (int)GlobalContentype.CollumnNav){
                        App.Notifier.SendNotification("SetRightListFilter", navtitle, type);
                    }else{
                        App.Notifier.SendNotification("CallCategoryNavProxyBack", navtitle, type);
                    }

                }else if (type == (int)GlobalContentype.Channel) {  //专区
                    App.UIMgr.ShowMutexSectionView("MainDetailsView", "ListDetailsView", "HomeMarketView");
                    App.Notifier.SendNotification("CallCenterMainDetailsProxyStart", navurl, navtype);
                    // Only an entry that came from the left nav echoes its title back to the
                    // category nav; head nav and list item clicks skip this step.
                    if (((object[])notification.Data)[0] is CommonNavLeftData)
                    {
                        App.Notifier.SendNotification("CallCategoryNavProxyBack", navtitle, type);
                    }

                }else if (type == (int)GlobalContentype.ClientContent && int.Parse(navsubtype) == 1) { //二级 影视 电影 分类列表
                    App.UIMgr.ShowMutexSectionView("ListDetailsView", "MainDetailsView", "HomeMarketView");
                    App.Notifier.SendNotification("CallMainListDetailsViewProxyStart", navurl, type, int.Parse(navsubtype), navCurrentPage);
                    App.Notifier.SendNotification("SetRightListFilter", navtitle, type);
                } else if (type == (int)GlobalContentype.Topic) {
                    // Topic entries are forwarded with the original payload array, not with the
                    // extracted fields.
                    App.Notifier.SendNotification("DetailViewCenterProcess", (object[])notification.Data);
                } else {
                    // Unknown types, and ClientContent with a subtype other than 1, end here: the
                    // entry is logged and the list view is told to clear.
                    Debug.LogError("Click OpenChannelColumnCenterViewByType not exist "+ ((object[])notification.Data)[0] + navtype + ", subtype = " + navsubtype);
                    App.Notifier.SendNotification("ClearListDetailsView");
                }
                break;
        }
    }

	public override List<string> ListNotificationString(){
		return new List<string>() {"OpenChannelColumnCenterViewByType"};
	}
}
