/*
 * Drives the category panel from two notifications. "MarketCategorySeries" shows the panel with
 * data, or hides it when the array is empty. "CallCategoryNavProxyBack" hides the panel and, for a
 * non-empty URL, fetches nav info and re-sends its right_nav as "MarketCategorySeries".
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DorvaRo
{
    public class MarketCategorySeriesViewAction : BaseViewAction
    {
        MarketCategorySeriesView _view = null;
        #region Action
        public override void HandleNotification(NotificationData notification)
        {
            // When ViewComponent is null, the earlier _view is kept.
            if (ViewComponent != null)
                _view = (MarketCategorySeriesView)ViewComponent;
            switch (notification.Name)
            {
                case "MarketCategorySeries":
                    CommonNavLeftData[] datas = (CommonNavLeftData[])((object[])notification.Data)[0];
                    if (datas.Length == 0)
                    {
                        //隐藏侧边栏
                        if (_view != null)
                            _view.gameObject.SetActive(false);
                    }
                    else
                    {
                        if (_view != null)
                        {
                            _view.gameObject.SetActive(true);
                            _view.SetItemContent(datas);
                        }
                    }
                    break;
                case "CallCategoryNavProxyBack":
                    // The panel is hidden first, so it stays hidden until the fetch result
                    // arrives. An empty URL, as HomeMarketViewAction sends, leaves it hidden.
                    if (_view != null)
                        _view.gameObject.SetActive(false);
                    string url = (string)((object[])notification.Data)[0];
                    if (!string.IsNullOrEmpty(url))
                    {
                        App.ProxyMgr.GetProxy<CommonNavProxy>().GetCommonNavInfo(url, (vo) =>
                        {
                            App.Notifier.SendNotification("MarketCategorySeries", vo.data.right_nav);
                        });
                    }else
                    {
                        if (_view != null)
                            _view.gameObject.SetActive(false);
                    }
                    break;
            }
        }


        public override List<string> ListNotificationString()
        {
            List<String> list = new List<String>();
            list.Add("MarketCategorySeries");
            list.Add("CallCategoryNavProxyBack");
            return list;
        }
        #endregion
    }
}
