/*
 * Fetches one page of a common list from the resource server and delivers it only if the UI still
 * shows the same top view. GetCommonListInfo puts the start index and page size into the URL and
 * records App.UIMgr's top view id before sending. When the reply arrives it compares that id with
 * the current one.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DorvaRo
{
    /// <summary>
    /// 视图通用接口
    /// </summary>
    public class CommonListProxy : BaseProxy
    {
        public CommonListProxy(string proxyName)
            : base(proxyName)
        {
            proxyType = ProxyType.MovieDetail;
            url = App.Server.currentResourceServerUri;
        }

        public const string PAGE_URL = "-start{0}-num{1}.";

        #region 公共列表相关接口
        /// <summary>
        /// 获取一般列表分页信息
        /// </summary>
        /// <param name="requestUrl">http-url</param>
        /// <param name="startIndex">第一条</param>
        /// <param name="onePageLength">每一页个数</param>
        /// <param name="callback">返回自定义类型</param>
        public void GetCommonListInfo(string requestUrl, int startIndex, int onePageLength, Action<CommonListVO> callback = null)
        {
            Dictionary<string, string> parmObjs = new Dictionary<string, string>();
            // Paging uses PAGE_URL: "list.html" with start 0 and size 20 becomes
            // "list-start0-num20.html", with every '.' replaced.
            string tempUrl = App.Server.currentResourceServerUri + string.Format(requestUrl.Replace(".", PAGE_URL), startIndex, onePageLength);
            // This snapshot is taken before the asynchronous request starts.
            int startViewId = App.UIMgr.GetTopViewId();
            App.Server.Get<CommonListVO>(tempUrl, parmObjs
                , (vo) => {
                    int endNavId = App.UIMgr.GetTopViewId();
                    if (startViewId != endNavId) 
                    {
                        UnityEngine.Debug.LogError("View Id is different ! --- startViewId != endNavId ");
                    }
                    // If the ids differ, the error is logged and the callback is not invoked, so a
                    // page never reaches a view that has been replaced in the meantime.
                    if (callback != null && startViewId == endNavId) { callback.Invoke(vo); }
                }
                );
        }
        #endregion

    }
}
