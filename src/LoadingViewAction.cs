/*
 * Shows and hides the persistent InsideUnzipLoadingView in response to open and close
 * notifications. Unzip progress is forwarded to the LoadingView taken from ViewComponent.
 */
using Horizon;
using System.Collections.Generic;

public class LoadingViewAction : BaseViewAction
{
    private LoadingView _view;

    public override void HandleNotification(NotificationData notification)
    {
        if (_view == null)
        {
            _view = (LoadingView)ViewComponent;
        }
        switch (notification.Name)
        {
            case "OpenLoadingActionView":
                // Checked first so a loader that is already visible is not shown again.
                if (!App.UIMgr.IsViewShow("InsideUnzipLoadingView"))
                {
                   App.UIMgr.ShowPersistentView("InsideUnzipLoadingView");
                }
                break;
            case "CloseLoadingActionView":
                App.UIMgr.HidePersistentView("InsideUnzipLoadingView");
                break;
            case "PostDownloadingProgress":
                float DownloadRate = (float)((object[])notification.Data)[0];
                break;
            case "PostUnZippingProgress":
                // Data is an object array whose first item must be a boxed float; unboxing any
                // other numeric type throws InvalidCastException.
                float UnZipRate = (float)((object[])notification.Data)[0];
                // _view stays null until ViewComponent is set, and any progress that arrives
                // before then is dropped.
                if (_view != null)
                {
                    _view.UpdateProgress(UnZipRate);
                }
                break;
        }
    }

    public override List<string> ListNotificationString()
    {
        return new List<string>
        {
            "OpenLoadingActionView",
            "CloseLoadingActionView",
            "PostDownloadingProgress",
            "PostUnZippingProgress"
        };
    }
}
