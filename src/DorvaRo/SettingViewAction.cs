/*
 * Routes the settings notifications: it opens the settings view, replaces one detail popup with
 * another, fades all three items back in when a detail view closes, and unlocks focus. _view is
 * taken from ViewComponent only inside the open cases. The close cases and "FreshFocus"
 * dereference _view, so they need one of the open cases to have run first.
 */
using System.Collections.Generic;

namespace DorvaRo
{
	public class SettingViewAction : BaseViewAction
    {
        /// <summary>
        /// Cached lazily from ViewComponent. It stays null until an open notification arrives.
        /// </summary>
        private SettingView _view = null;

		public override void HandleNotification(NotificationData notification)
		{
			switch (notification.Name)
			{
				case "OpenSettingView":
					App.UIMgr.OpenView("SettingView");
                    if (null == _view)
                    {
                        _view = (SettingView)ViewComponent;
                    }
					break;
                case "OpenLightDetailView":
                    // Closing first keeps only one detail popup open when the user moves from one
                    // setting to another.
                    App.UIMgr.ClosePopup();
                    App.UIMgr.OpenPopup("LightDetailView");
                    if (null == _view)
                    {
                        _view = (SettingView)ViewComponent;
                    }
                    break;
                case "OpenCacheDetailView":
                    App.UIMgr.ClosePopup();
                    App.UIMgr.OpenPopup("CacheDetailView");
                    if (null == _view)
                    {
                        _view = (SettingView)ViewComponent;
                    }
                    break;
                case "OpenAboutDetailView":
                    App.UIMgr.ClosePopup();
                    App.UIMgr.OpenPopup("AboutDetailView");
                    if (null == _view)
                    {
                        _view = (SettingView)ViewComponent;
                    }
                    break;
                // All three close names fall through to the same handling. It finds the items by
                // the child names "LightItem", "CacheItem" and "AboutItem" and makes them visible
                // again.
                case "CloseLightDetailView":
                case "CloseCacheDetailView":
                case "CloseAboutDetailViewOther":
                    _view.SetVisable(_view.GetChild("LightItem"), true);
                    _view.SetVisable(_view.GetChild("CacheItem"), true);
                    _view.SetVisable(_view.GetChild("AboutItem"), true);
                    break;
                case "FreshFocus":
                    _view.SetFocus();
                    break;
			}
		}

		/// <summary>
		/// The names this action is registered for. A case label that is missing from this list is
		/// never reached.
		/// </summary>
		public override List<string> ListNotificationString()
		{
			return new List<string> { "OpenSettingView", "OpenLightDetailView", "OpenCacheDetailView",
			    "OpenAboutDetailView", "CloseLightDetailView", "CloseCacheDetailView", "CloseAboutDetailViewOther", "FreshFocus" };
		}
	}
}
