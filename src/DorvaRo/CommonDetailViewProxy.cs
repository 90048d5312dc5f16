/*
 * Requests detail-page data from the resource server and passes the typed reply to the caller's
 * callback. Each method appends its path to App.Server.currentResourceServerUri and calls
 * App.Server.Get with an empty parameter dictionary; the reply arrives later in a lambda. The
 * plain detail methods pass on any reply, null included. The panorama methods first check that the
 * reply and its data exist, and log an error with the URL instead of calling back when they don't.
 * The two movie requests also attach the caller's extra view data to the reply as dataEx.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DorvaRo
{
    public class CommonDetailViewProxy : BaseProxy
    {
        public CommonDetailViewProxy(string proxyName)
            : base(proxyName)
        {
            // Uses the same MovieDetail proxy type as CommonListProxy.
            proxyType = ProxyType.MovieDetail;
            // The base URL is stored once here, but every request method reads
            // App.Server.currentResourceServerUri again when it is called, so requests follow
            // later changes to it.
            url = App.Server.currentResourceServerUri;
        }

        /// <summary>
        /// Paging pattern that replaces the '.' in a list URL; {0} receives the start index and {1}
        /// the page size.
        /// </summary>
        public const string PAGE_URL = "-start{0}-num{1}.";

        #region 剧详&&视频详情模块Api
        /// <summary>
        /// 获取短视频详情页
        /// </summary>
        /// <param name="detailUrl">http-url</param>
        /// <param name="callback">返回自定义类型</param>
        public void GetDetailAppPageInfo(string detailUrl, Action<DetailAppPageVO> callback = null)
        {
            // No query parameters are sent; this dictionary stays empty in every request method
            // here.
            Dictionary<string, string> parmObjs = new Dictionary<string, string>();
            string tempUrl = App.Server.currentResourceServerUri + detailUrl;
            // The reply comes back asynchronously through the lambda; if no callback was given,
            // the reply is dropped.
            App.Server.Get<DetailAppPageVO>(tempUrl, parmObjs
                , (vo) => { if (callback != null) { callback.Invoke(vo); } });
        }

        /// <summary>
        /// 获取视频详情页
        /// </summary>
        /// <param name="detailUrl">http-url</param>
        /// <param name="callback">返回自定义类型</param>
        public void GetDetailMoviePageInfo(string detailUrl, Action<DetailMoviePageVO> callback = null, VideoViewparam movieDetailExtraData = null)
        {
            Dictionary<string, string> parmObjs = new Dictionary<string, string>();
            string tempUrl = App.Server.currentResourceServerUri + detailUrl;
            App.Server.Get<DetailMoviePageVO>(tempUrl, parmObjs
                , (vo) =>
                {
                    // Without a callback the reply is neither changed nor used.
                    if (callback != null)
                    {
                        // A null reply is passed on as it is, without the extra data.
                        if (vo != null)
                        {
                            // The caller's extra data is attached to the reply and may itself be
                            // null when not given.
                            vo.dataEx = movieDetailExtraData;
                        }
                        callback.Invoke(vo);
                    }
                });
        }

        /// <summary>
        /// Panorama movie request: the callback fires only when the reply and its data are both
        /// non-null and a callback was given. In every other case, including a missing callback, an
        /// error naming the URL is logged.
        /// </summary>
        public void GetPanoramaDetailMoviePageInfo(string detailUrl, Action<PanoramaDetailMoviePageVO> callback = null, VideoViewparam movieDetailExtraData = null)
        {
            Dictionary<string, string> parmObjs = new Dictionary<string, string>();
            string tempUrl = App.Server.currentResourceServerUri + detailUrl;
            App.Server.Get<PanoramaDetailMoviePageVO>(tempUrl, parmObjs
                , (vo) =>
                {
                    if (vo != null && vo.data != null && callback != null)
                    {
                        // Attaches the caller's extra view data, as the movie detail request does.
                        vo.dataEx = movieDetailExtraData;
                        callback.Invoke(vo);
                    }
                    else
                    {
                        Debug.LogError("PanoramaDetailMoviePageVO error!! url = '" + tempUrl + "'");
                    }
                });
        }


        /// <summary>
        /// 获取直播详情页
        /// </summary>
        /// <param name="detailUrl">http-url</param>
        /// <param name="callback">返回自定义类型</param>
        public void GetDetailLivePageInfo(string detailUrl, Action<DetailLivePageVO> callback = null)
        {
            Dictionary<string, string> parmObjs = new Dictionary<string, string>();
            string tempUrl = App.Server.currentResourceServerUri + detailUrl;


            // Same pattern as the other plain detail requests: any reply, null included, goes
            // straight to the callback.
            App.Server.Get<DetailLivePageVO>(tempUrl, parmObjs
                , (vo) => { if (callback != null) { callback.Invoke(vo); } });
        }

        /// <summary>
        /// 获取专题视频详情页
        /// </summary>
        /// <param name="detailUrl">http-url</param>
        /// <param name="callback">返回自定义类型</param>
        public void GetDetailTopicPageInfo(string detailUrl, Action<DetailTopicPageVO> callback = null)
        {
            Dictionary<string, string> parmObjs = new Dictionary<string, string>();
            string tempUrl = App.Server.currentResourceServerUri + detailUrl;
            App.Server.Get<DetailTopicPageVO>(tempUrl, parmObjs
                , (vo) => { if (callback != null) { callback.Invoke(vo); } });
        }
        /// <summary>
        /// 获取专题列表页
        /// </summary>
        /// <param name="urlParam">http-url</param>
        /// <param name="callback">返回自定义类型</param>
        public void GetDetailTopicListInfo(string urlParam, int startIndex, int onePageLength, Action<TopticListVO> callback = null)
        {
            Dictionary<string, string> parmObjs = new Dictionary<string, string>();
            // For urlParam "topic/list.html" with start 20 and size 10, Replace gives
            // "topic/list-start{0}-num{1}.html" and Format gives "topic/list-start20-num10.html",
            // which is then appended to the server URI. Replace acts on every '.', so each dot in
            // urlParam receives the pattern.
            string tempUrl = App.Server.currentResourceServerUri + string.Format(urlParam.Replace(".", PAGE_URL), startIndex, onePageLength);

            App.Server.Get<TopticListVO>(tempUrl, parmObjs
                , (vo) => { if (callback != null) { callback.Invoke(vo); } });
        }
        #endregion



        #region 新增加 全景图接口
        /// <summary>
        /// Panorama picture request: same checks as the panorama movie request, but no extra data
        /// is attached to the reply.
        /// </summary>
        public void GetPanoramaPicturePageInfo(string detailUrl, Action<PanoramaPictureDetailPageVO> callback = null)
        {
            Dictionary<string, string> parmObjs = new Dictionary<string, string>();
            string tempUrl = App.Server.currentResourceServerUri + detailUrl;
            App.Server.Get<PanoramaPictureDetailPageVO>(tempUrl, parmObjs
                , (vo) =>
                {
                    if (vo != null && vo.data != null && callback != null)
                    {
                        callback.Invoke(vo);
                    }
                    else
                    {
                        Debug.LogError("PanoramaDetailMoviePageVO error!! url = '" + tempUrl + "'");
                    }
                });
        }
        /// <summary>
        /// Panorama roam request, checked and logged the same way as the picture request.
        /// </summary>
        public void GetPanoramaRoamPageInfo(string detailUrl, Action<PanoramaRoamDetailPageVO> callback = null)
        {
            Dictionary<string, string> parmObjs = new Dictionary<string, string>();
            string tempUrl = App.Server.currentResourceServerUri + detailUrl;
            App.Server.Get<PanoramaRoamDetailPageVO>(tempUrl, parmObjs
                , (vo) =>
                {
                    if (vo != null && vo.data != null && callback != null)
                    {
                        callback.Invoke(vo);
                    }
                    else
                    {
                        Debug.LogError("PanoramaDetailMoviePageVO error!! url = '" + tempUrl + "'");
                    }
                });
             
        }
        #endregion

    }
}
