/*
 * Shows or hides the market navigation strip from "CallMarketNavProxyBack", which
 * HomeMarketViewAction sends with the top nav array. An empty array hides the strip, and any other
 * array fills it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DorvaRo
{
    public class MarketNavigationViewAction : BaseViewAction
    {
        MarketNavigationView _view = null;
        #region Action
        public override void HandleNotification(NotificationData notification)
        {
            // When ViewComponent is null, the earlier _view is kept.
            if (ViewComponent != null)
                _view = (MarketNavigationView)ViewComponent;
            switch (notification.Name)
            {
                case "CallMarketNavProxyBack":
                    CommonNavLeftData[] datas = (CommonNavLeftData[])((object[])notification.Data)[0];
                    if(datas.Length==0)
                    {
                        //隐藏侧边栏
                        if (_view != null)
                            _view.gameObject.SetActive(false);
                    }else
                    {
                        if (_view != null)
                        {
                            // The strip is activated before it is filled; when it was inactive,
                            // this runs OnEnable, which on a first enable collects the buttons
                            // that SetItemContent indexes.
                            _view.gameObject.SetActive(true);
                            _view.SetItemContent(datas);
                        }
                    }
                    break;
            }
        }


        public override List<string> ListNotificationString()
        {
            List<String> eventNameList = new List<String>();
            eventNameList.Add("CallMarketNavProxyBack");
            return eventNameList;
        }
        #endregion
    }
}
