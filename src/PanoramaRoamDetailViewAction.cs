/*
 * Handles opening and filling the panorama roam detail page, and refreshing its open button after
 * a download. Opening shows the view with the list item and sends "SetPanoramaRoamDetailData".
 * That step fetches the page by the item's URL and fills the view when the reply arrives, setting
 * landscape data only if the view is still on top. "RefreshDownloadBtn" passes the ID to the
 * cached view, for type 3 only.
 */
using System.Collections.Generic;
using UnityEngine;
using Horizon;
using DorvaRo;

public class PanoramaRoamDetailViewAction : BaseViewAction
{
    PanoramaRoamDetailView _view;

    public override void HandleNotification(NotificationData notification)
    {
        switch (notification.Name)
        {
            case "OpenPanoramaRoamDetailView":
                // Data[0] must be a CommonListItemVO.
                CommonListItemVO itemVO = (CommonListItemVO)notification.Data[0];
                App.UIMgr.OpenView("PanoramaRoamDetailView").SetBindRequestData(itemVO, "SetPanoramaRoamDetailData", true, true);
                if (_view == null)
                {
                    // Cached on the first open; the refresh case relies on it.
                    _view = (PanoramaRoamDetailView)ViewComponent;
                }
                App.Notifier.SendNotification("SetPanoramaRoamDetailData", notification.Data);
                
                break;

            case "SetPanoramaRoamDetailData":
                CommonListItemVO vo = (CommonListItemVO)notification.Data[0];
                // Captured before the request so the reply can check that the user has not moved
                // to another view.
                ViewInfo curviewInfo = App.UIMgr.GetTopStackView();

                App.ProxyMgr.GetProxy<CommonDetailViewProxy>().GetPanoramaRoamPageInfo(vo.url.contents, (detailVo) =>
                {
                    ViewInfo viewInfo = App.UIMgr.GetTopStackView();

                    // A mismatch skips the landscape data but still fills the view below.
                    if (curviewInfo.viewId == viewInfo.viewId)
                    {
                        if (detailVo.data != null && detailVo.data.landscape_url != null)
                        {
                            curviewInfo.SetHorizonalVersionData(int.Parse(detailVo.data.type), -1, detailVo.data.landscape_url.contents);
                        }
                        else
                        {
                            Debug.LogError("url = " + vo.url.contents + ", vo.data == null || vo.data.landscape_url == null ");
                        }
                    }
                    _view.SetContent(detailVo);
                });
                break;

            // Data[0] and Data[1] must be boxed ints; an unboxing cast from any other type throws.
            // _view stays null until this page has been opened once, and then nothing refreshes.
            case "RefreshDownloadBtn":
                int type = (int)notification.Data[0];
                int id = (int)notification.Data[1];
                // Other types are ignored here.
                if (type == 3 && _view != null) //全景漫游
                {
                    _view.Refresh(id);
                }
                break;
            default:
                break;
        }

    }

    public override List<string> ListNotificationString()
    {
        return new List<string>(){"OpenPanoramaRoamDetailView","SetPanoramaRoamDetailData", "RefreshDownloadBtn"};
    }
}
