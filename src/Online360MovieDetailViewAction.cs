/*
 * Drives the 360-degree video detail page. The open case opens the view and sends its payload on
 * again as a set-data notification. That case fetches the page VO through CommonDetailViewProxy
 * and passes it to the view's SetContent. The set-data and download-refresh cases share _view and
 * skip the view while it is null.
 */
using System.Collections.Generic;
using DorvaRo;
using Horizon;
using Horizon.Logger;
using LobLib;
using UnityEngine;

public  class Online360MovieDetailViewAction : BaseViewAction
{
    private Online360MovieDetailView _view = null;
	public override void HandleNotification (NotificationData notification)
	{
        switch (notification.Name)
        {
            case NotificationNames.OpenOnline360MovieDetailView:
                // Data[0] must be a CommonListItemVO, or the cast throws InvalidCastException.
                CommonListItemVO itemVO = (CommonListItemVO)notification.Data[0];
                Debug.LogError("url0 = ");
                App.UIMgr.OpenView(GlobalUIVariables.Online360MovieDetailView, null, false, false).SetBindRequestData(itemVO, NotificationNames.SetOnline360MovieDetailViewData, true, true);

                // The view is cached on first open. Later cases leave a view that was never opened
                // or has been closed alone.
                if(this._view == null)
                    _view = (Online360MovieDetailView)ViewComponent;

                // The set-data case below reads the item VO from Data[0] of this payload and makes
                // the fetch.
                App.Notifier.SendNotification (NotificationNames.SetOnline360MovieDetailViewData, notification.Data);

                break;

            
            case NotificationNames.SetOnline360MovieDetailViewData:
                CommonListItemVO listItemVO = (CommonListItemVO)notification.Data[0];
                VideoViewparam viewparam = new VideoViewparam();
                viewparam.SetReportData(listItemVO.url.contents, "detail", 0);

                // The top view is captured before the request, so the reply can tell whether the
                // user moved to another view in the meantime.
                ViewInfo curViewInfo = App.UIMgr.GetTopStackView();
                App.ProxyMgr.GetProxy<CommonDetailViewProxy>().GetPanoramaDetailMoviePageInfo(listItemVO.url.contents, (PanoramaDetailMoviePageVO vo)=>
                {
                    ViewInfo topViewInfo = App.UIMgr.GetTopStackView();
                    // With no view on top, the reply is dropped completely, including the
                    // SetContent call.
                    if (topViewInfo == null)
                    {
                        return;
                    }
                    else if (curViewInfo.viewId == topViewInfo.viewId)
                    {
                        // Landscape data is attached only while the same view is still on top; a
                        // reply without it is logged instead.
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
                    _view.SetContent(vo);
                }, viewparam);
                break;
                
        

            case NotificationNames.ClickOnline360MovieDetailMoreBtn:
			// Answers with a fixed title and text, not with the page's own description.
			App.Notifier.SendNotification(NotificationNames.OpenOnlineDespDetailPopView, "GlobalUIVariables.OpenOnlineDespDetailPopView",
				"360+++++++++++++++++++++++++++++++++++++++++++++");
                break;

            case NotificationNames.ClickPlayOnline360MovieDetailBtn:

                // Nothing is done for this name.
                break;

            case NotificationNames.RefreshDownloadBtn:
                // The payload is [type, id], and only panorama downloads refresh this view, while
                // it is open.
                int type = (int)notification.Data[0];
                int id = (int)notification.Data[1];
                if(type == (int)DownloadType.Panorama && _view != null)
                    _view.Refresh(id);
                break;
  
        }
		
	}
	
    public override List<string> ListNotificationString ()
    {//override
        // The five names returned here match the five cases in HandleNotification.
        return new List<string>
        {
            NotificationNames.OpenOnline360MovieDetailView,
            NotificationNames.ClickOnline360MovieDetailMoreBtn,
            NotificationNames.ClickPlayOnline360MovieDetailBtn,
            NotificationNames.SetOnline360MovieDetailViewData,
            NotificationNames.RefreshDownloadBtn,
        };
    }
}
