/*
 * On "OpenInstallConfirmView", opens the InstallConfirmView popup and attaches an InstallAPK jump
 * record, built from the payload, to the top stack view. The payload must hold the resource id,
 * the type and the title, in that order.
 */
using System.Collections.Generic;
using Horizon;
using DorvaRo;

namespace DorvaRo{
    public class InstallConfirmViewAction : BaseViewAction
    {
        private InstallConfirmView _view;
        public InstallConfirmViewAction() : base() { }

        public override void HandleNotification(NotificationData notification)
        {
            if (ViewComponent != null)
            {
                _view = (InstallConfirmView)ViewComponent;
				if (null == _view) {
				}
            }
            switch (notification.Name)
            {
			case "OpenInstallConfirmView":
				App.UIMgr.OpenPopup ("InstallConfirmView");
				JumpAdditionalData jumpData = new JumpAdditionalData (JumpAdditionalData.JumpAddtionType.InstallAPK);

				jumpData.resId = (string)((object[])notification.Data) [0];
				// ToString followed by int.Parse accepts either a boxed int or a numeric string;
				// anything else throws FormatException.
				jumpData.resType = int.Parse(((object[])notification.Data) [1].ToString());
				jumpData.resTitle = (string)((object[])notification.Data) [2];
				ViewInfo topView = App.UIMgr.GetTopStackView ();
				topView.SetHorizonalVersionAdditionalData (jumpData);
                break;
            }
        }
        public override List<string> ListNotificationString()
        {
            return new List<string>() { "OpenInstallConfirmView"};
        }
    }
}
