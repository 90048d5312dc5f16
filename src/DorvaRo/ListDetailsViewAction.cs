using System.Collections.Generic;
using UnityEngine;

namespace DorvaRo
{
    /// <summary>
    /// Fills the paged list of the page on top: loads a page of the list document, turns pages,
    /// clears the list, and sets up the right filter from the list's navigation document. A page
    /// holds as many items as the view has item buttons.
    /// </summary>
    public class ListDetailsViewAction : BaseViewAction
    {
        private ListDetailsView _view;
        private string _listUrl = string.Empty;
        private int _listType;

        public override void HandleNotification(NotificationData notification)
        {
            if (ViewComponent != null)
            {
                _view = (ListDetailsView)ViewComponent;
            }
            object[] args = (object[])notification.Data;
            switch (notification.Name)
            {
                case "CallMainListDetailsViewProxyStart":
                    // Data: the list address, its content type, the sub-type and optionally the page
                    // to show; a page below 1 is the first.
                    _listUrl = (string)args[0];
                    _listType = (int)args[1];
                    int page = 1;
                    if (args.Length > 3 && (int)args[3] > 0)
                    {
                        page = (int)args[3];
                    }
                    LoadPage(page);
                    break;
                case "ListDetailsFlipOver":
                    LoadPage((int)args[0]);
                    break;
                case "ClearListDetailsView":
                    _view.ClearItemContent();
                    break;
                case "SetRightListFilter":
                    // Data: the list's navigation address and its content type.
                    SetRightFilter((string)args[0]);
                    break;
            }
        }

        private void LoadPage(int page)
        {
            int pageCount = PageItemCount();
            App.UIMgr.GetTopStackView().SetCurrentPageIndex(page);
            App.ProxyMgr.GetProxy<CommonListProxy>().GetCommonListInfo(_listUrl, (page - 1) * pageCount, pageCount, (CommonListVO vo) =>
            {
                if (vo == null || vo.data == null)
                {
                    return;
                }
                _view.SetItemContent(vo.data.list, page, int.Parse(vo.data.total), (GlobalContentype)_listType);
            });
        }

        /// <summary>
        /// The item buttons are the view's BFButton children, as the view counts them.
        /// </summary>
        private int PageItemCount()
        {
            int count = 0;
            foreach (Transform child in _view.transform)
            {
                if (child.GetComponent<BFButton>() != null)
                {
                    count++;
                }
            }
            return count;
        }

        /// <summary>
        /// The filter's first column lists the dimensions of the navigation document's right_filter,
        /// the next one a dimension's options; a list without them hides the filter.
        /// </summary>
        private void SetRightFilter(string navUrl)
        {
            BFSideLine filter = _view.GetChildWight<BFSideLine>("RightFilter");
            string listUrl = _listUrl;
            filter.gameObject.SetActive(false);
            if (string.IsNullOrEmpty(navUrl))
            {
                return;
            }
            App.ProxyMgr.GetProxy<CommonNavProxy>().GetCommonNavInfo(navUrl, (CommonNavItemVO vo) =>
            {
                if (vo == null || vo.data == null || vo.data.right_filter == null || vo.data.right_filter.Length == 0)
                {
                    return;
                }
                Dictionary<RightFilterData, List<RightFilterData>> dic = new Dictionary<RightFilterData, List<RightFilterData>>();
                foreach (RightFilterData dimension in vo.data.right_filter)
                {
                    dic.Add(dimension, new List<RightFilterData>(dimension.list));
                }
                foreach (RectTransform line in filter.lines)
                {
                    line.GetComponent<BFSideLine>()._indexDic.Clear();
                }
                filter.gameObject.SetActive(true);
                filter.InitData(dic, listUrl);
                filter.Init(dic.Count, new List<RightFilterData>(dic.Keys));
            });
        }

        public override List<string> ListNotificationString()
        {
            return new List<string>() { "CallMainListDetailsViewProxyStart", "ListDetailsFlipOver", "ClearListDetailsView", "SetRightListFilter" };
        }
    }
}
