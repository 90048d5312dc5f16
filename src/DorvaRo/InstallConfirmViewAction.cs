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
				// Payload layout: [0] resource id string, [1] a value whose text parses as an int
				// type, [2] title string. A wrong type or a shorter array throws.
				App.UIMgr.OpenPopup ("InstallConfirmView");
				JumpAdditionalData jd = new JumpAdditionalData (JumpAdditionalData.JumpAddtionType.InstallAPK);

				jd.resId = (string)((object[])notification.Data) [0];
				jd.resType = int.Parse(((object[])notification.Data) [1].ToString());
				jd.resTitle = (string)((object[])notification.Data) [2];
				ViewInfo v = App.UIMgr.GetTopStackView ();
				v.SetHorizonalVersionAdditionalData (jd);
                break;
            }
        }
        public override List<string> ListNotificationString()
        {
            return new List<string>() { "OpenInstallConfirmView"};
        }
    }
}
