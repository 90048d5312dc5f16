/*
 * Loads live detail data for the view. The open case opens the view, caches it and sends its
 * payload on again as the set-data notification. That case requests a DetailLivePageVO for the
 * item's URL and passes the VO and that URL to SetContent.
 */
using System.Collections.Generic;
using DorvaRo;
using Horizon;
using Horizon.Logger;
using LobLib;
using UnityEngine;

public  class OnlineLiveDetailViewAction : BaseViewAction
{
    private OnlineLiveDetailView _view = null;

	public override void HandleNotification (NotificationData notification)
	{
		switch (notification.Name) {

            case NotificationNames.OpenLiveDetailView:
                // Data[0] must be a CommonListItemVO, or the cast throws InvalidCastException.
                CommonListItemVO itemVO = (CommonListItemVO)notification.Data[0];
                App.UIMgr.OpenView(GlobalUIVariables.OnlineLiveDetailView, null, false, false).SetBindRequestData(itemVO, NotificationNames.SetLiveDetailViewData, true, true);
                if(this._view == null)
                    _view = (OnlineLiveDetailView)ViewComponent;
                App.Notifier.SendNotification(NotificationNames.SetLiveDetailViewData, notification.Data);
                break;

            case NotificationNames.SetLiveDetailViewData:
                CommonListItemVO listItemVO = (CommonListItemVO)notification.Data[0];
                // Captured before the request, so the reply can compare it with whichever view is
                // on top when it arrives.
                ViewInfo curViewInfo = App.UIMgr.GetTopStackView();

                // Unlike the 360 and movie actions, this request is sent without a VideoViewparam.
                App.ProxyMgr.GetProxy<CommonDetailViewProxy>().GetDetailLivePageInfo(listItemVO.url.contents, (DetailLivePageVO vo)=>
                {
                    ViewInfo topViewInfo = App.UIMgr.GetTopStackView();

                   // Landscape data is set only when the top view id is unchanged; SetContent runs
                   // whichever view is on top.
                   if (curViewInfo.viewId == topViewInfo.viewId)
                   {
                       if (vo != null && vo.data != null && vo.data.landscape_url != null)
                        {
                            curViewInfo.SetHorizonalVersionData(int.Parse(vo.data.type), -1, vo.data.landscape_url.contents, string.Empty, string.Empty, null);
                        }
                       else
                        {
                            Debug.LogError("url = " + listItemVO.url.contents + ", vo.data == null || vo.data.landscape_url == null ");
                        }
                    }
                   
                    // A failed request or empty data leaves the page, as does a page closed
                    // before the reply.
                    if (vo == null || vo.data == null || _view == null)
                    {
                        return;
                    }
                    // The list item's URL becomes the stream address that the play button opens.
                    _view.SetContent(vo, listItemVO.url.contents);
                });

                break;             
        }		
	}
	
    public override List<string> ListNotificationString ()
    {//override
        // Only these two names have cases in HandleNotification.
        return new List<string> {
            NotificationNames.OpenLiveDetailView,
            NotificationNames.SetLiveDetailViewData,
        };
    }
}
