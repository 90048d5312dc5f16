/*
 * Receives the left nav data, decides which entry to highlight, and passes both to
 * ChannelColumnLeftView.SetItemContent. It also forwards a top highlight id to the head nav.
 */
using UnityEngine;
using System.Collections.Generic;
using Horizon;
using DorvaRo;

namespace DorvaRo
{
    public class ChannelColumnLeftViewAction : BaseViewAction
    {
        private ChannelColumnLeftView _view;
        public ChannelColumnLeftViewAction()
            : base()
        { }

        public override void HandleNotification(NotificationData notification)
        {
            if (ViewComponent != null)
            {
                _view = (ChannelColumnLeftView)ViewComponent;
            }
            switch (notification.Name)
            {
                case "CallChannelColumnLeftProxyBack":
                    CommonNavItemVO cNavItemVO = (CommonNavItemVO)((object[])notification.Data)[0];
					CommonNavLeftData[] datas = null;
					// A null payload, or one without data, leaves datas null, and the view then hides
					// every button.
					if (cNavItemVO != null && cNavItemVO.data != null) {
						datas = cNavItemVO.data.left_nav;
					}


					// Precedence for the highlighted id: the default "-1000", which selects the
					// first button, is replaced by a non-empty second payload element, which in
					// turn is replaced by left_high_light.id unless that id is "0".
					string naveId = "-1000";
					if (((object[])notification.Data).Length > 1) {
						string curSelectNavId = (string)((object[])notification.Data) [1];
						if (!string.IsNullOrEmpty(curSelectNavId)) {
							naveId = curSelectNavId;
                        }
                    }
                    if (cNavItemVO != null && cNavItemVO.data != null && cNavItemVO.data.left_high_light != null)
                    {
                        if (cNavItemVO.data.left_high_light.id != "0") {
                            naveId = cNavItemVO.data.left_high_light.id.ToString();
                        }
                        if (cNavItemVO.data.top_high_light != null)
                        {
                            // Sent whenever left_high_light is present, even if its id was "0".
                            App.Notifier.SendNotification("SetHeadNavSelectNavID", cNavItemVO.data.top_high_light.id);
                        }
                    }
					_view.SetItemContent(datas, naveId);
					break;
            }
        }
        public override List<string> ListNotificationString()
        {
            return new List<string>() {"CallChannelColumnLeftProxyBack"};
        }
    }
}
