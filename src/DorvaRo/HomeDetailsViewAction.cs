/*
 * Handles two notifications for the home detail view. The start notification fetches page data for
 * a URL from HomeCenterPageProxy. The back notification passes the fetched list to
 * HomeDetailsView.SetItemsContent. The fetch callback re-sends its result as the back
 * notification, so the start case always leads to the back case.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DorvaRo
{
    public class HomeDetailsViewAction : BaseViewAction
    {
        HomeDetailsView _view = null;
        #region Action
        public override void HandleNotification(NotificationData notification)
        {
            // _view is refreshed from ViewComponent when one is present; otherwise the earlier
            // value is kept, and if none was ever set the handler returns.
            if (ViewComponent != null)
                _view = (HomeDetailsView)ViewComponent;

            if (_view == null) return;

            switch (notification.Name)
            {
                #region  Home center
                case "CallCenterMainDetailsProxyStart":
                    // Data is an object array: [0] is the URL string, and an optional [1] is a
                    // numeric string parsed into dataType, which defaults to -1.
                    string url = (string)((object[])notification.Data)[0];
                    int dataType = -1;
                    if (((object[])notification.Data).Length > 1)
                    {
                        dataType = int.Parse((string)((object[])notification.Data)[1]);
                    }

                    // The top view and its id are captured before the request. In the callback,
                    // horizontal data is written to that captured view only if the top of the
                    // stack still has the same id and the response has landscape_url. The back
                    // notification is sent in every case, even when vos is null.
                    ViewInfo viewInfo = App.UIMgr.GetTopStackView();
                    int curViewId = viewInfo.viewId;

                    App.ProxyMgr.GetProxy<HomeCenterPageProxy>().
                        GetHomeCenterPageInfo(url, (vos) =>
                        {
                            int newTopViewId = App.UIMgr.GetTopStackView().viewId;
                            if (curViewId == newTopViewId && vos != null && vos.data!=null && vos.data.landscape_url != null)
                            {
                                viewInfo.SetHorizonalVersionData(dataType, 1, vos.data.landscape_url.contents, string.Empty, string.Empty);
                            }
                            App.Notifier.SendNotification("CallCenterMainDetailsProxyBack", vos);
                        });
                    break;
                case "CallCenterMainDetailsProxyBack":
                    // A null vo or null vo.data is logged instead of being passed to the view.
                    HomeCenterPageVO vo = (HomeCenterPageVO)((object[])notification.Data)[0];
                    if (_view != null && vo != null && vo.data!=null)
                    {
                        _view.SetItemsContent(vo.data.list);
                    }else
                    {
                        Debug.LogError("vo.data.list =  " + (vo != null ? vo.data : null));
                    }
                    break;
                #endregion
            }
        }


        public override List<string> ListNotificationString()
        {
            List<String> eventNameList = new List<String>();
            eventNameList.Add("CallCenterMainDetailsProxyStart");
            eventNameList.Add("CallCenterMainDetailsProxyBack");
            return eventNameList;
        }
        #endregion
    }
}
