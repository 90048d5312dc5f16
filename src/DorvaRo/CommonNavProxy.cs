using System;
using System.Collections.Generic;

namespace DorvaRo
{
    /// <summary>
    /// Fetches the navigation document of a page: its left column.
    /// </summary>
    public class CommonNavProxy : BaseProxy
    {
        /// <summary>
        /// The URL is read from App.Server at construction time, so App.Server must exist first.
        /// </summary>
        public CommonNavProxy(string proxyName)
            : base(proxyName)
        {
            url = App.Server.currentResourceServerUri;
        }

        /// <summary>
        /// 获取页面导航
        /// </summary>
        /// <param name="navUrl">相对于资源服务器的地址</param>
        /// <param name="callback">返回自定义类型</param>
        public void GetCommonNavInfo(string navUrl, Action<CommonNavItemVO> callback = null)
        {
            Dictionary<string, string> parmObjs = new Dictionary<string, string>();
            string tempUrl = App.Server.currentResourceServerUri + navUrl;
            // A failed request reaches the callback as null.
            App.Server.Get<CommonNavItemVO>(tempUrl, parmObjs
                , (vo) => { if (callback != null) { callback.Invoke(vo); } });
        }
    }
}
