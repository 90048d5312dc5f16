/*
 * Handles the two steps of showing a panorama picture detail page. "OpenPanoramaPictureDetailView"
 * opens the view with the list item and then sends "SetPanoramaPictureDetail". That step fetches
 * the detail page by the item's URL. When the reply arrives it fills the view, and if that view is
 * still on top it also sets the landscape version data.
 */
using System.Collections.Generic;
using UnityEngine;
using Horizon;
using DorvaRo;

public class PanoramaPictureDetailViewAction : BaseViewAction
{
    PanoramaPictureDetailView _view;

    public override void HandleNotification(NotificationData notification)
    {
        switch (notification.Name)
        {
            case "OpenPanoramaPictureDetailView":
                // Data[0] must be a CommonListItemVO.
                CommonListItemVO itemVO = (CommonListItemVO)notification.Data[0];
                App.UIMgr.OpenView("PanoramaPictureDetailView").SetBindRequestData(itemVO, "SetPanoramaPictureDetail", true, true);
                if (_view == null)
                {
                    // The view component is cached on the first open and reused afterwards.
                    _view = (PanoramaPictureDetailView)ViewComponent;
                }
                App.Notifier.SendNotification("SetPanoramaPictureDetail", notification.Data);
                break;

            case "SetPanoramaPictureDetail":
                CommonListItemVO vo = (CommonListItemVO)notification.Data[0];
                // The top view is captured before the request so the reply can tell whether the
                // user has moved on.
                ViewInfo curviewInfo = App.UIMgr.GetTopStackView();

                App.ProxyMgr.GetProxy<CommonDetailViewProxy>().GetPanoramaPicturePageInfo(vo.url.contents, (detailVo) =>
                {
                    ViewInfo viewInfo = App.UIMgr.GetTopStackView();
                    // Landscape data is set only when the same view is still on top; SetContent
                    // below runs either way.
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
                    // _view is set only by the open case, so this relies on that case having run
                    // first.
                    _view.SetContent(detailVo);
                });
                break;
            default:
                break;
        }

    }

    public override List<string> ListNotificationString()
    {
        return new List<string>(){"OpenPanoramaPictureDetailView","SetPanoramaPictureDetail"};
    }
}
