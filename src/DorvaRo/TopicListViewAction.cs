/*
 * Drives the topic detail page through a chain of notifications. OpenTopicDetailView opens the
 * view, caches it and sends SetTopicDetailViewData. That step records the entry on the top stack
 * view, fetches the page info, fills the view, and sends SetTopicListData, which stores list_url
 * and fetches one page of six items. TopicListFlipOver reuses the stored list_url, so it depends
 * on SetTopicListData having run first; _view is likewise set only on the open path.
 */
using System.Collections.Generic;
using Horizon;
using DorvaRo;

namespace DorvaRo
{
    public class TopicListViewAction : BaseViewAction
    {
        private TopicListView _view;
        private string _dataListUrl;
        public TopicListViewAction()
            : base()
        {
        }

        public override void HandleNotification(NotificationData notification)
        {
            switch (notification.Name)
            {
                case "OpenTopicDetailView":
                    App.UIMgr.OpenView("TopicListView", null, false, false);
                    // _view is set once, on the first open, and reused by every later callback.
                    if (_view == null)
                    {
                        _view = (TopicListView)ViewComponent;
                    }
                    App.Notifier.SendNotification("SetTopicDetailViewData", (object[])notification.Data);
                    break;
                case "SetTopicDetailViewData":
                    string topicUrl = string.Empty;
                    ViewInfo viewInfo = App.UIMgr.GetTopStackView();

                    int currentPage =1;
                    // A nav entry starts at page 1, while a list item brings its own
                    // clientCurrentPage.
                    if (((object[])notification.Data)[0] is CommonNavLeftData)
                    {
                        CommonNavLeftData cnld = (CommonNavLeftData)((object[])notification.Data)[0];
                        topicUrl = cnld.url.contents;
                        viewInfo.SetBindRequestData(cnld.type, cnld.subtype, topicUrl, null, null, null, null);  
                    }
                    else if (((object[])notification.Data)[0] is CommonListItemVO)
                    {
                        CommonListItemVO clvo = (CommonListItemVO)((object[])notification.Data)[0];
                        topicUrl = clvo.url.contents;
                        currentPage = clvo.clientCurrentPage;
                        viewInfo.SetBindRequestData(clvo.type, clvo.subtype, topicUrl, null, null, null, null); 
                    }
                    App.ProxyMgr.GetProxy<CommonDetailViewProxy>().GetDetailTopicPageInfo(topicUrl, (DetailTopicPageVO detailVo) =>
                    {
                        ViewInfo curStackView = App.UIMgr.GetTopStackView();
                        // The stack view is compared with the one captured before the request, so
                        // a response that arrives after the user has moved on does not write
                        // horizontal data into another view.
                        if (viewInfo.viewId == curStackView.viewId)
                        {
                            if (detailVo.data != null && detailVo.data.landscape_url != null)
                            {
                                viewInfo.SetHorizonalVersionData(int.Parse(detailVo.data.type), -1, detailVo.data.landscape_url.contents, string.Empty, string.Empty, null);
                            } else {
                                UnityEngine.Debug.LogError("url = "+ topicUrl + ", vo.data == null || vo.data.landscape_url == null ");
                            }

                        }  

                        // Without its data the page has nothing to show and no list to request.
                        if (detailVo.data == null)
                        {
                            return;
                        }
                        _view.SetContentSimple(detailVo);
                        App.Notifier.SendNotification("SetTopicListData", detailVo, currentPage);
                    });

                    break;
                case "SetTopicListData":
                    DetailTopicPageVO dtpvo = (DetailTopicPageVO)((object[])notification.Data)[0];
                    int listPage = 1;
                    if (((object[])notification.Data).Length > 1) {
                        listPage = (int)((object[])notification.Data)[1];
                    }
                    // Page numbers of 0 or below are treated as page 1.
                    if (listPage <= 0) {
                        listPage = 1;
                    }
                    _dataListUrl = dtpvo.data.list_url;
                    // Six items per page, so page 3 requests offset (3 - 1)*6 = 12 and count 6.
                    int offset = (listPage - 1) * 6;
                    ViewInfo curStackViewInfo = App.UIMgr.GetTopStackView();
                    curStackViewInfo.SetCurrentPageIndex(listPage);
                    App.ProxyMgr.GetProxy<CommonDetailViewProxy>().GetDetailTopicListInfo(dtpvo.data.list_url, offset, 6, (TopticListVO listVo) =>
                    {
                        _view.SetContentList(listVo, listPage);
                    });
                    break;
                case "TopicListFlipOver":
                    // Same paging as SetTopicListData, using the page number from the payload and
                    // the list_url stored there.
                    int pageNum = (int)((object[])notification.Data)[0];
                    int pageOffset = (pageNum - 1) * 6;
                    ViewInfo pageViewInfo = App.UIMgr.GetTopStackView();
                    pageViewInfo.SetCurrentPageIndex(pageNum);

                    App.ProxyMgr.GetProxy<CommonDetailViewProxy>().GetDetailTopicListInfo(_dataListUrl, pageOffset, 6, (TopticListVO listVo) =>
                    {
                        _view.SetContentList(listVo, pageNum);
                    });
                    break;
            }
        }

        public override List<string> ListNotificationString()
        {
            return new List<string>() {"OpenTopicDetailView","SetTopicListData", "SetTopicDetailViewData", "TopicListFlipOver" };
        }
    }
}
