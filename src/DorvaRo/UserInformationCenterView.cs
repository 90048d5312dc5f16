/*
 * Shows the watch history in pages of maxItemCount slots. OnOpen subscribes HistoryCallback and
 * asks HistoryService for the current page. When the network is down it sends error notifications
 * instead. The callback refills historyList and starts ResetView, which waits a frame, caches the
 * slot components once, picks the page's entries, binds them to the slots, and then reports page
 * info through SendPageNotify a frame later. OnClose removes the subscription, so OnOpen and
 * OnClose must stay paired or the handler is added more than once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DorvaRo
{
	public class UserInformationCenterView : BaseView
	{
	    /// <summary>
        /// 背景图片
        /// </summary>
        public GameObject bgObject;

	    /// <summary>
	    /// 界面内容显示的最大数量
	    /// </summary>
	    public int maxItemCount = 9;

		/// <summary>
		/// One-based page number, shared by the request, the page data and the page info that is
		/// sent.
		/// </summary>
		private int _currentPage = 1;

        public List<BFSelectablePanel> items = new List<BFSelectablePanel>();

        /// <summary>
        /// Holds only the entries returned by the last page request, not the whole history.
        /// </summary>
        public List<HistoryData> historyList = new List<HistoryData>();
        private List<HistoryData> _currentPageList = new List<HistoryData>();

        private List<RectTransform> _itemsRect = new List<RectTransform>();

        private List<BFDownloadProgressImage> _progressImages = new List<BFDownloadProgressImage>();

	    public override void OnClose()
	    {
	        base.OnClose();
	        AndroidCallback.Instance.HistoryCallback -= HistoryCallback;
	    }

	    /// <summary>
	    /// Any response that is not status 1 with data counts as empty and shows the background.
	    /// The view is refreshed in both cases, so slots from an earlier page get hidden.
	    /// </summary>
	    private void HistoryCallback(HistoryDataList historyDataList)
	    {
	        historyList.Clear();
			if (historyDataList.status == 1 && historyDataList.data != null && historyDataList.data.Length > 0)
	        {
	            bgObject.SetActive(false);
				for (int i = 0; i < historyDataList.data.Length; i++)
				{
					historyList.Add(historyDataList.data[i]);
				}
			}
			else
			{
			    bgObject.SetActive(true);
			}
	        StartCoroutine(ResetView(_currentPage, historyDataList.total));
	    }

        public override void ViewBind()
        {
            base.ViewBind();
			RegisterAction(typeof(UserInformationCenterViewAction).Name);
        }

        public override void OnOpen()
        {
            base.OnOpen();
            AndroidCallback.Instance.HistoryCallback += HistoryCallback;
            ReadByPage(_currentPage, maxItemCount);
        }

        /// <summary>
        /// 根据相应的索引进行相应内容显示
        /// </summary>
        /// <param name="page"></param>
        /// <returns></returns>
        public void SetPageData(int page = -1, int total = 0)
        {
            if (page != -1)
            {
                _currentPage = page;
            }

            _currentPageList.Clear();
            // Entries on the last page. For example, with 9 per page and a total of 20, page 3
            // gives 27 >= 20, so 20 - 18 = 2 entries, while page 1 gives 9. The loop is also
            // capped by historyList.Count.
            int pCont = maxItemCount * page >= total ? total - (maxItemCount * (page - 1)) : maxItemCount;
            for (int i = 0; i < pCont && i < historyList.Count; i++)
            {
                _currentPageList.Add(historyList[i]);
            }
			
            ResetItems();
        }

        /// <summary>
        /// 分页获取数据
        /// </summary>
        /// <param name="page"></param>
        /// <param name="total"></param>
        public void ReadByPage(int page = 0, int total = 0)
        {
            _currentPage = page;
            //分页获取数据
            if (!Services.PublicService.IsNetWorkReachable())
            {
                App.Notifier.SendNotification("OpenNetErrorViewAction");
                App.Notifier.SendNotification("HidePageView");
            }
            else
            {
                // The request always asks for maxItemCount entries. The answer arrives later
                // through HistoryCallback.
                Services.HistoryService.ReadHistoryByPage(page, maxItemCount);
            }
        }

        /// <summary>
        /// 重置页码
        /// </summary>
        public void ResetPage()
        {
            _currentPage = 1;
        }

        //刷新界面
        private void ResetItems()
        {
            // Walks exactly maxItemCount slots, so items must hold at least that many panels, and
            // _itemsRect must already be filled by ResetView.
            for (int i = 0; i < maxItemCount; i++)
            {
                int lasIndex = _itemsRect[i].GetSiblingIndex();

                BFSelectablePanel item = items[i];

                if (i < _currentPageList.Count)
                {
                    if (!item.gameObject.activeInHierarchy)
                    {
                        item.gameObject.SetActive(true);
                    }
                    BFSelectablePanel bfItem = items[i];

                    // Each panel's first sub-item is deactivated, and then its click handler is
                    // replaced on every refresh.
                    bfItem.items[0].gameObject.SetActive(false);

                    // The index is looked up at click time and _currentPageList is read then too,
                    // so the handler always follows the page shown at that moment.
                    bfItem.items[0].onClick = () =>
                    {
                        int itemIndex = items.IndexOf(bfItem);
                        Debug.LogError("indexItem"+itemIndex);
                        // The entry is replaced with the online record by video id; a null result
                        // stops the click and leaves the entry.
                        HistoryData history = Services.HistoryService.ReadOnlineHistoryById(this._currentPageList[itemIndex].videoId);
                        if (history == null)
                        {
                            return;
                        }
                        this._currentPageList[itemIndex] = history;
                        // Type 0 entries do nothing on click. Otherwise a resType of 1 loads the
                        // standard detail and opens the normal player, and any other resType loads
                        // the panorama detail and opens the panorama player.
                        if (this._currentPageList[itemIndex].type != 0)
                        {
                            VideoViewparam videoViewparam = new VideoViewparam();
                            videoViewparam.SetReportData(this._currentPageList[itemIndex].detailUrl, "detail");
                            if (this._currentPageList[itemIndex].resType != 1)
                            {
                                App.ProxyMgr.GetProxy<CommonDetailViewProxy>().GetPanoramaDetailMoviePageInfo(this._currentPageList[itemIndex].detailUrl, new Action<PanoramaDetailMoviePageVO>(detailVo =>
                                {
                                    App.Notifier.SendNotification("OpenPanoramaVideoPlayView", detailVo);
                                }), videoViewparam);
                            }
                            else
                            {
                                App.ProxyMgr.GetProxy<CommonDetailViewProxy>().GetDetailMoviePageInfo(this._currentPageList[itemIndex].detailUrl, new Action<DetailMoviePageVO>(detailVo =>
                                {
                                    App.Notifier.SendNotification("OpenVideoPlayView", detailVo);
                                }), videoViewparam);
                            }
                        }
                        else
                        {
                            return;
                        }
                    };

                    SetLabel(item.gameObject, "Text", _currentPageList[i].videoTitle);
                    // An entry without an image URL leaves the slot's "image" untouched.
                    if (!string.IsNullOrEmpty(_currentPageList[i].videoImg))
                    {
                        AddTexture("image", item.gameObject, _currentPageList[i].videoImg);
                    }
                }
                else
                {
                    if (item.gameObject.activeInHierarchy)
                    {
                        item.gameObject.SetActive(false);
                    }
                }

                // Marks the curved UI mesh dirty so the bent layout rebuilds after content or
                // active state changes.
                item.GetComponent<CurvedUI.CurvedUIVertexEffect>().SetDirty();
            }
        }
        /// <summary>
        /// 刷新界面
        /// </summary>
        /// <param name="page"></param>
        /// <param name="total"></param>
        /// <returns></returns>
        public IEnumerator ResetView(int page, int total)
        {
            // Waits one frame before the layout is read or changed.
            yield return 0;
            // The cache is filled only on the first refresh, so panels added to items later are
            // never cached.
            if (_itemsRect.Count == 0)
            {
                for (int i = 0; i < items.Count; i++)
                {
                    _itemsRect.Add(items[i].GetComponent<RectTransform>());
                    _progressImages.Add(items[i].GetComponentInChildren<BFDownloadProgressImage>());
                }

            }

            SetPageData(page, total);
            StartCoroutine((this.SendPageNotify(total)));
            yield break;
        }

        public IEnumerator SendPageNotify(int total)
        {
            yield return 0;
            PageViewInfo pageViewInfo = new PageViewInfo();
            // Page count rounded up. A total of 20 with 9 per page gives 2 + 1 = 3, a total of 18
            // gives 2, and a total of 0 gives 0.
            pageViewInfo.allPageCount = total%maxItemCount == 0 ? 0 + total/maxItemCount : 1 + total/maxItemCount;
            pageViewInfo.clickPageNotify = "UserPage";
            pageViewInfo.currentPage = _currentPage;
            pageViewInfo.totalData = total;
            // "UserPage" is the notification the page control sends back when a page is clicked.
            App.Notifier.SendNotification("InitPageViewInfo", new object[] {pageViewInfo, null});
        }
	}
}
