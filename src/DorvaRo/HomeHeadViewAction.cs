/*
 * Drives the home page's top navigation bar through notifications. OpenHomeHeadView shows the bar,
 * keeps the caller's completion callback and starts a nav request. CallHeadNavProxyStart asks
 * HeadNavProxy for the nav data, and its reply arrives as CallHeadNavProxyBack, which fills the
 * bound view and then fires the stored callback. When offline, a local page is opened and the
 * callback fires at once. The callback is cleared after it runs, so it fires at most once per
 * open.
 */
namespace DorvaRo
{
    public class HomeHeadViewAction : BaseViewAction
    {
        private HomeHeadView _view;
        private System.Action<object> openRecommandViewCompleteCallback;

        public HomeHeadViewAction() : base() {}

        override public void HandleNotification(NotificationData notification) 
        {
            // Re-read on every notification so _view follows whichever view is bound; when none is
            // bound, the last cached view stays.
            if (this.ViewComponent != null)
            {
                this._view = (HomeHeadView)this.ViewComponent;
            }
            switch (notification.Name)
            {
                case "OpenHomeHeadView":
                    App.UIMgr.ShowPersistentView("MainHeadView");
                    this.openRecommandViewCompleteCallback = notification.Callback;
                    // Sent with only a URL, so the start handler falls back to the nav id "-1000".
                    App.Notifier.SendNotification("CallHeadNavProxyStart", SysDef.START_DEFAULT_URL);
                    if (!Services.PublicService.IsNetWorkReachable())
                    {
                        // The request above is still sent while offline; a local page is opened
                        // here and nav "100001" is selected without waiting for a reply, and the
                        // callback runs now, so the later reply finds it already cleared.
                        DorvaRo.HeadNavItemData localDetailData = new DorvaRo.HeadNavItemData();
                        localDetailData.type = "-1"; // 伪造个本地类
                        localDetailData.subtype = "3"; // 本地页
                        App.Notifier.SendNotification("OpenHomeLocalView", localDetailData, 1);
                        App.Notifier.SendNotification("SetHeadNavSelectNavID", "100001");

                        if (this.openRecommandViewCompleteCallback != null)
                        {
                            this.openRecommandViewCompleteCallback(null);
                            this.openRecommandViewCompleteCallback = null;
                        }
                    }
                    break;
                case "CallHeadNavProxyStart":
                    string reqUrl = (string)((object[])notification.Data)[0];
                    string curNavId = "-1000";
                    // The optional second element picks the nav to select: (url) or (url, "") keep
                    // "-1000", while (url, "42") passes "42" through to the reply.
                    if (((object[])notification.Data).Length > 1)
                    {
                        string localCurNavId = (string)((object[])notification.Data)[1];
                        if (!string.IsNullOrEmpty(localCurNavId))
                        {
                            curNavId = localCurNavId;
                        }
                    }
                    // curNavId is captured by the lambda so the reply carries the id chosen for
                    // this particular request.
                    App.ProxyMgr.GetProxy<HeadNavProxy>().GetHeadNavInfo(reqUrl, (HeadNavVO vos) =>
                    {
                        App.Notifier.SendNotification("CallHeadNavProxyBack", vos, curNavId);
                    });
                    break;
                case "CallHeadNavProxyBack":
                    HeadNavVO data = (HeadNavVO)((object[])notification.Data)[0];
                    string viewCurNavId = (string)((object[])notification.Data)[1];
                    if (this._view != null)
                    {
                        this._view.SetContent(data, viewCurNavId);
                    }
                    else
                    {
                       UnityEngine.Debug.LogError("CallHeadNavProxyBack view is null");
                    }

                    // Runs even when the view is missing, so a waiting caller is released as soon
                    // as data arrives.
                    if (this.openRecommandViewCompleteCallback != null)
                    {
                        this.openRecommandViewCompleteCallback(null);
                        this.openRecommandViewCompleteCallback = null;
                    }
                    break;
                case "SetHeadNavSelectNavID":
                    string navId = (string)((object[])notification.Data)[0];
                    if (this._view != null)
                    {
                        this._view.SetSelectNav(navId);
                    }
                    else
                    {
                       UnityEngine.Debug.LogError("CallHeadNavProxyBack view is null");
                    }
                    break;
                case "ClickHeadNavByIndex":
                    int index = (int)((object[])notification.Data)[0];
                    this._view.ClickBtnByDirection(index);
                    break;
            }
        }
        override public System.Collections.Generic.List<string> ListNotificationString()
        {
            return new System.Collections.Generic.List<string> { "OpenHomeHeadView", "CallHeadNavProxyStart", "CallHeadNavProxyBack", "SetHeadNavSelectNavID", "ClickHeadNavByIndex" };
        }
    }
}
