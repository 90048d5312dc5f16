/*
 * Opens the local-content home view in response to two notifications. The first closes the current
 * views, opens HomeLocalView and binds the navigation item and page from the notification to its
 * ViewInfo. It then initialises the view and tells the left panel which subtype to show. The
 * second builds a default navigation item and re-sends the first notification with page 1, then
 * selects a head-nav entry.
 */
using System.Collections.Generic;

namespace DorvaRo
{
    public class HomeLocalViewAction : BaseViewAction
    {
		private HomeLocalView _view;

        public HomeLocalViewAction()
        {
        }

		public override void HandleNotification(NotificationData notification)
        {
			switch (notification.Name)
            {
				case "OpenHomeLocalView":
					App.UIMgr.CloseViewWithoutOpen(UIManager.VIEW_TYPE.VIEW);
					// Data must be an object[] whose element 0 is a HeadNavItemData and element 1
					// a boxed int, or the casts throw.
					HeadNavItemData hniData=(HeadNavItemData)((object[])notification.Data)[0];
					ViewInfo vi=App.UIMgr.OpenView("HomeLocalView");
					vi.SetBindRequestData(hniData.type, hniData.subtype, string.Empty, hniData.nav_id);
					int pageIndex=(int)((object[])notification.Data)[1];
					// Pages are 1-based, so 0 or a negative value becomes 1.
					if(pageIndex<1)
						pageIndex=1;
					vi.SetCurrentPageIndex(pageIndex);
					vi.SetHorizonalVersionData (-1, (int)GlobalContentSubtype.UserOwnLocal, string.Empty, string.Empty, string.Empty);
					_view=(HomeLocalView)ViewComponent;
					if (_view != null)
					{
						_view.Init();
					}
					App.Notifier.SendNotification("LocalViewInitLeftByType",new object[]{hniData.subtype,(int)((object[])notification.Data)[1]});

					break;
				case "OpenDefaultHomeLocalView":
					App.UIMgr.CloseAllViews();
					HeadNavItemData hni=new HeadNavItemData();
					hni.type="-1";
					hni.subtype="3";
					App.Notifier.SendNotification("OpenHomeLocalView",new object[]{hni,1});
					App.Notifier.SendNotification("SetHeadNavSelectNavID", new object[]{"100001"});
					break;
			}
        }

        public override List<string> ListNotificationString()
        {
			return new List<string>
            {
				"OpenHomeLocalView",
				"OpenDefaultHomeLocalView",
            };
        }
    }
}
