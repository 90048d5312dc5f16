/*
 * Forwards skin notifications to App.SkinMgr: it opens the picker view, changes the skin with an
 * index and an optional store flag, and resets a previewed skin. _view is refreshed from
 * ViewComponent on every notification where that component exists.
 */
using System;
using System.Collections.Generic;

namespace DorvaRo
{
	public class SkinPeelerViewAction : BaseViewAction
    {
        private SkinPeelerView _view = null;

		public override void HandleNotification(NotificationData notification)
		{
            if (ViewComponent != null)
            {
                _view = (SkinPeelerView)ViewComponent;
            }

			switch (notification.Name)
			{
				case "OpenSkinPeelerView":
					App.UIMgr.OpenView("SkinPeelerView");
					break;
                case "SkinPeeler":
                    // The data must be an object array whose first element is the skin index.
                    object[] data = (object[])notification.Data;
                    // When the second element is missing the store flag is false, so the change is
                    // only a preview and ResetSkin can undo it.
                    App.SkinMgr.ChangeSkin(Convert.ToInt32(data[0]), data.Length > 1 && Convert.ToBoolean(data[1]));
                    break;
                case "SkinPeelerReset":
                    App.SkinMgr.ResetSkin();
                    break;
			}
		}

		public override List<string> ListNotificationString()
		{
			return new List<string> { "OpenSkinPeelerView", "SkinPeeler", "SkinPeelerReset" };
		}
	}
}
