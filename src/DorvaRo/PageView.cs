using System.Collections.Generic;
using UnityEngine;

namespace DorvaRo
{
    /// <summary>
    /// The pager of a paged list: the previous and next buttons and a window of page number
    /// buttons around the current page. Turning a page sends the list's clickPageNotify with the
    /// page number and the list's total. A list of one page shows no pager.
    /// </summary>
    public class PageView : BaseView
    {
        public BFButton prevBtn;
        public BFButton nextBtn;
        public List<BFButton> pageBtns = new List<BFButton>();

        private PageViewInfo _info;

        public override void ViewBind()
        {
            base.ViewBind();
            RegisterAction(typeof(PageViewAction).Name);
        }

        /// <summary>
        /// The page on top again owns the pager.
        /// </summary>
        public override void ReOpen()
        {
            RegisterAction(typeof(PageViewAction).Name);
        }

        public void SetPageInfo(PageViewInfo info)
        {
            _info = info;
            gameObject.SetActive(info.allPageCount > 1);
            prevBtn.onClick = () => TurnTo(_info.currentPage - 1);
            nextBtn.onClick = () => TurnTo(_info.currentPage + 1);
            ResetView();
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }

        /// <summary>
        /// The first page number of the window of windowSize buttons: the current page in the
        /// middle, the window kept within the pages. Page 7 of 9 with 5 buttons shows 5 to 9.
        /// </summary>
        public static int FirstPageOfWindow(int currentPage, int allPageCount, int windowSize)
        {
            int first = Mathf.Min(currentPage - windowSize / 2, allPageCount - windowSize + 1);
            return Mathf.Max(first, 1);
        }

        private void ResetView()
        {
            int first = FirstPageOfWindow(_info.currentPage, _info.allPageCount, pageBtns.Count);
            for (int i = 0; i < pageBtns.Count; i++)
            {
                int page = first + i;
                BFButton btn = pageBtns[i];
                btn.gameObject.SetActive(page <= _info.allPageCount);
                SetLabel(btn.gameObject, "Text", page.ToString());
                btn.onClick = () => TurnTo(page);
                if (page == _info.currentPage)
                {
                    btn.SetSelectable();
                }
                else
                {
                    btn.SetNormal();
                }
            }
            prevBtn.Clickable = _info.currentPage > 1;
            nextBtn.Clickable = _info.currentPage < _info.allPageCount;
        }

        private void TurnTo(int page)
        {
            if (page < 1 || page > _info.allPageCount || page == _info.currentPage)
            {
                return;
            }
            _info.currentPage = page;
            ResetView();
            App.Notifier.SendNotification(_info.clickPageNotify, page, _info.totalData);
        }
    }
}
