/*
 * Opens the game detail page and loads its data. OpenGameDetailView opens the view, registers the
 * item and SetAppDetailViewData with SetBindRequestData, and forwards the same data array to that
 * handler. That handler fetches the detail page through CommonDetailViewProxy and fills the view.
 * RefreshDownloadBtn passes download changes on to the open page.
 */
using UnityEngine;
using System.Collections.Generic;
using DorvaRo;

public class GameDetailViewAction : BaseViewAction
{
    private GameDetailView _view;
    public GameDetailViewAction()
        : base()
    {

    }

    public override void HandleNotification(NotificationData notification)
    {
        switch (notification.Name)
        {
            case "OpenGameDetailView":
                CommonListItemVO data = (CommonListItemVO)((object[])notification.Data)[0];
                ViewInfo viewInfo = App.UIMgr.OpenView("GameDetailView", null, false, false);
                viewInfo.SetBindRequestData(data, "SetAppDetailViewData", true, true);
                if (_view == null)
                {
                    // Cached only once; later opens keep the first bound view.
                    _view = (GameDetailView)ViewComponent;

                }
                App.Notifier.SendNotification("SetAppDetailViewData", (object[])notification.Data);
                break;
            case "SetAppDetailViewData":
                CommonListItemVO vo = (CommonListItemVO)((object[])notification.Data)[0];

                // Captured before the request so the reply can tell whether another view was
                // pushed on top in the meantime.
                ViewInfo topStackView = App.UIMgr.GetTopStackView();

                App.ProxyMgr.GetProxy<CommonDetailViewProxy>().GetDetailAppPageInfo(vo.url.contents, delegate(DetailAppPageVO detailVo)
                {
                    ViewInfo currentTopView = App.UIMgr.GetTopStackView();
                    if (topStackView.viewId == currentTopView.viewId)
                    {
                        // Horizontal-version data is set only while this page is still on top and
                        // the reply has a landscape URL.
                        if (detailVo.data != null && detailVo.data.landscape_url != null)
                        {
                            topStackView.SetHorizonalVersionData(int.Parse(detailVo.data.type), -1, detailVo.data.landscape_url.contents, string.Empty, string.Empty, null);

                        }
                        else
                        {
                            Debug.LogError("url = " + vo.url.contents + ", vo.data == null || vo.data.landscape_url == null ");
                        }
                    }

                    // Checked after the top-view step, so a reply with no data is logged and
                    // leaves the page as it was.
                    if (detailVo.data == null)
                    {
                        Debug.LogError("vo.url.contents is null : '" + vo.url.contents + "'");
                        return;
                    }

                    // Fills _view even if another view is now on top.
                    _view.SetContent(detailVo);
                });
                break;
            case "RefreshDownloadBtn":
                // Expects (datatype, id) as boxed ints; the unboxing cast throws
                // InvalidCastException for any other element type.
                int datatype = (int)((object[])notification.Data)[0];
                int id = (int)((object[])notification.Data)[1];
                // Only game types 6 and 7 refresh, which are the types routed to this page, once it
                // has been opened.
                if ((datatype == (int)GlobalContentype.Game || datatype == (int)GlobalContentype.App) && _view != null)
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
        return new List<string> { "OpenGameDetailView", "SetAppDetailViewData","RefreshDownloadBtn" };
    }
}
