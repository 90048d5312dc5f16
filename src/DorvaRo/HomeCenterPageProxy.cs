using System;
using System.Collections.Generic;

namespace DorvaRo
{
    /// <summary>
    /// Fetches the centre document of a page: its tiles.
    /// </summary>
    public class HomeCenterPageProxy : BaseProxy
    {
        /// <summary>
        /// The URL is read from App.Server at construction time, so App.Server must exist first.
        /// </summary>
        public HomeCenterPageProxy(string proxyName)
            : base(proxyName)
        {
            url = App.Server.currentResourceServerUri;
        }

        /// <summary>
        /// 获取页面中间内容
        /// </summary>
        /// <param name="pageUrl">相对于资源服务器的地址</param>
        /// <param name="callback">返回自定义类型</param>
        public void GetHomeCenterPageInfo(string pageUrl, Action<HomeCenterPageVO> callback = null)
        {
            Dictionary<string, string> parmObjs = new Dictionary<string, string>();
            string tempUrl = App.Server.currentResourceServerUri + pageUrl;
            // A failed request reaches the callback as null.
            App.Server.Get<HomeCenterPageVO>(tempUrl, parmObjs
                , (vo) => { if (callback != null) { callback.Invoke(vo); } });
        }
    }
}
