/*
 * Routes two page notifications to the PageView. InitPageViewInfo passes the first item of an
 * object[] payload to SetPageInfo, and HidePageView hides the view. The view is read from
 * ViewComponent on each call and kept in _view, so it still receives notifications after
 * ViewComponent becomes null.
 */
using System.Collections.Generic;

namespace DorvaRo
{
    /// <summary>
    /// Shows the pager of the page on top for a list's PageViewInfo, or hides it.
    /// </summary>
    public class PageViewAction : BaseViewAction
    {
        private PageView _view;

        public override void HandleNotification(NotificationData notification)
        {
            if (ViewComponent != null)
            {
                _view = (PageView)ViewComponent;
            }
            if (_view == null)
            {
                return;
            }
            switch (notification.Name)
            {
                case "InitPageViewInfo":
                    _view.SetPageInfo((PageViewInfo)((object[])notification.Data)[0]);
                    break;
                case "HidePageView":
                    _view.Hide();
                    break;
            }
        }

        public override List<string> ListNotificationString()
        {
            return new List<string>() { "InitPageViewInfo", "HidePageView" };
        }
    }
}
