using System;
using System.Collections.Generic;

namespace DorvaRo
{
    /// <summary>
    /// Fetches the header's nav document.
    /// </summary>
    public class HeadNavProxy : BaseProxy
    {
        /// <summary>
        /// The notification that starts a nav request; its data is the document's URL and,
        /// optionally, the nav id to select.
        /// </summary>
        public const string CallHeadNavProxyStart = "CallHeadNavProxyStart";

        /// <summary>
        /// The URL is read from App.Server at construction time, so App.Server must exist first.
        /// </summary>
        public HeadNavProxy(string proxyName)
            : base(proxyName)
        {
            url = App.Server.currentResourceServerUri;
        }

        /// <summary>
        /// 获取头部导航
        /// </summary>
        /// <param name="navUrl">相对于资源服务器的地址</param>
        /// <param name="callback">返回自定义类型</param>
        public void GetHeadNavInfo(string navUrl, Action<HeadNavVO> callback = null)
        {
            Dictionary<string, string> parmObjs = new Dictionary<string, string>();
            string tempUrl = App.Server.currentResourceServerUri + navUrl;
            // A failed request reaches the callback as null.
            App.Server.Get<HeadNavVO>(tempUrl, parmObjs
                , (vo) => { if (callback != null) { callback.Invoke(vo); } });
        }
    }
}
