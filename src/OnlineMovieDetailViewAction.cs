/*
 * Loads on-demand movie detail data and relays the page's clicks. The open case opens the view,
 * caches it in _view and sends its payload on again as the set-data notification. That case
 * fetches a DetailMoviePageVO with a report parameter and calls SetContent on the cached view. The
 * more-button case forwards the title and description to the description popup.
 */
using System.Collections.Generic;
using DorvaRo;
using Horizon;
using Horizon.Logger;
using LobLib;
using UnityEngine;

public  class OnlineMovieDetailViewAction : BaseViewAction
{
    private OnlineMovieDetailView _view = null;
	public override void HandleNotification (NotificationData notification)
	{
        switch (notification.Name)
        {
            case NotificationNames.OpenOnlineMovieDetailView:
                // Data[0] must be a CommonListItemVO, or the cast throws InvalidCastException.
                CommonListItemVO itemVO = (CommonListItemVO)notification.Data[0];
                App.UIMgr.OpenView(GlobalUIVariables.OnlineMovieDetailView, null, false, false).SetBindRequestData(itemVO, NotificationNames.SetOnlineMovieDetailData, true, true);

                if(this._view == null)
                    _view = (OnlineMovieDetailView)ViewComponent;

                App.Notifier.SendNotification (NotificationNames.SetOnlineMovieDetailData, notification.Data);

                break;

            
            case NotificationNames.SetOnlineMovieDetailData:
                CommonListItemVO listItemVO = (CommonListItemVO)notification.Data[0];
                VideoViewparam viewparam = new VideoViewparam();
                viewparam.SetReportData(listItemVO.url.contents, "detail", 0);

                // The view on top before the request is compared with the one on top when the
                // reply arrives; landscape data is attached only when they match.
                ViewInfo curViewInfo = App.UIMgr.GetTopStackView();
                App.ProxyMgr.GetProxy<CommonDetailViewProxy>().GetDetailMoviePageInfo(listItemVO.url.contents, (DetailMoviePageVO detailVo)=>
                {
                    ViewInfo topViewInfo = App.UIMgr.GetTopStackView();

                    if (curViewInfo.viewId == topViewInfo.viewId)
                    {
                        if (detailVo.data != null && detailVo.data.landscape_url != null)
                        {
                            curViewInfo.SetHorizonalVersionData(int.Parse(detailVo.data.type), -1, detailVo.data.landscape_url.contents, string.Empty, string.Empty, null);
                        }
                        else
                        {
                            Debug.LogError("url = " + listItemVO.url.contents + ", vo.data == null || vo.data.landscape_url == null ");
                        }
                    }
                    
                    // The reply reaches SetContent whichever view is on top, so _view must already
                    // be cached by the open case.
                    _view.SetContent(detailVo);
                }, viewparam);
                break;
                
        

            case NotificationNames.ClickOnlineMovieDetailMoreBtn:
                // Both the movie and the live detail views send this name with the title at
                // Data[0] and the description at Data[1].
                string title = (string)notification.Data[0];
                string desp=(string)notification.Data[1];
                App.Notifier.SendNotification(NotificationNames.OpenOnlineDespDetailPopView, title, desp);
                break;

            case NotificationNames.ClickPlayOnlineMovieDetailBtn:
                // Sends the panorama play notification without a payload.
                App.Notifier.SendNotification (NotificationNames.OpenPanoramaVideoPlayView);

                break;
  
        }
		
	}
	
    public override List<string> ListNotificationString ()
    {//override
        // Four names are returned, one for each case in HandleNotification.
        return new List<string>
        {
            NotificationNames.OpenOnlineMovieDetailView,
            NotificationNames.ClickOnlineMovieDetailMoreBtn,
            NotificationNames.ClickPlayOnlineMovieDetailBtn,
            NotificationNames.SetOnlineMovieDetailData,
        };
    }
}
