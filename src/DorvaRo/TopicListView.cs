/*
 * Drives a paged grid of topic buttons. Start collects the BFButton children of the "List" child
 * once. SetContentList then stores one page of items and the total count, and ResetView fills one
 * button per item and hides the rest. On the first SetContentList after the view is enabled, a
 * coroutine waits one frame and then sends "InitPageViewInfo" with the page count. OnDisable
 * re-arms that step and frees the big image texture. SetContentSimple fills a single header area
 * with a title, description and image, and wires a pop-up for long text.
 */
using DorvaRo;

using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Horizon;
using UnityEngine.UI;

namespace DorvaRo
{
    public class TopicListView : BaseView
    {
        /// <summary>
        /// Parent object whose direct child buttons become the item slots, looked up in Start.
        /// </summary>
        private GameObject _List;

        private List<CommonListItemVO> _dataList;

        private List<CommonListItemVO> _currentDataList = new List<CommonListItemVO>();

        /// <summary>
        /// 1-based page number passed on in the page info; it does not index _currentDataList,
        /// which holds only the items of the current page.
        /// </summary>
        private int _currentPage = 1;
        /// <summary>
        /// Total item count across all pages, replaced by the parsed "total" field on each
        /// SetContentList call.
        /// </summary>
        private int _totalCount = 6;
        /// <summary>
        /// Number of button slots, set in Start; it serves as the page size when the page count is
        /// computed.
        /// </summary>
        private int _maxCount;

        private RawImage rawBigImage;

        /// <summary>
        /// Makes Start collect the buttons only once, because SetContentSimple and SetContentList
        /// also call it by hand and can run before Unity does.
        /// </summary>
        private bool _isStart = false;

        private List<BFButton> _itemBtnList = new List<BFButton>();

        /// <summary>
        /// When true, the next SetContentList sends the page info; it is cleared there and set
        /// again in OnDisable.
        /// </summary>
        private bool _isFirstTime = true;

        public override void ViewBind()
        {
            base.ViewBind();
            RegisterAction(typeof(TopicListViewAction).Name);
        }

        /// <summary>
        /// Only direct children of "List" are checked, in transform order, and children without a
        /// BFButton are skipped, so slot i is the i-th button child.
        /// </summary>
        public void Start()
        {
            if (_isStart) { return; }
            _List = GetChild("List");

            foreach (Transform child in _List.transform)
            {
                BFButton bfbutton = child.GetComponent<BFButton>();

                if (bfbutton != null)
                {
                    _itemBtnList.Add(bfbutton);
                }
            }
            _isStart = true;

            _maxCount = _itemBtnList.Count;
        }

        public void SetContentSimple(DetailTopicPageVO vo)
        {
            Start();

            SetLabel(gameObject, "TitleText", vo.data.title);
            // The same 66 is the length at which MoreInfoBtn appears below.
            SetLabel(gameObject, "DetailText", vo.data.desc, 66);

            rawBigImage = AddTexture("ShowImage", gameObject, vo.data.thumb_pic_url[0], null, false, false, false);

            var moreInfoBtn = GetChild("MoreInfoBtn", gameObject);

            // Descriptions shorter than 66 characters hide the button; at 66 or more it shows, and
            // a click sends the title and full text to open the description pop-up.
            if (vo.data.desc.Length < 66)
            {
                moreInfoBtn.SetActive(false);
            }
            else
            {
                moreInfoBtn.SetActive(true);
                SetBtnClickMethod("MoreInfoBtn", gameObject, () =>
                {
                    App.Notifier.SendNotification("OpenOnlineDespDetailPopView", vo.data.title, vo.data.desc);
                });
            }
        }

        /// <summary>
        /// Destroys the texture loaded into the big image unless it is the shared _basebar_bg, then
        /// puts _basebar_bg back so the destroyed texture is never displayed.
        /// </summary>
        public new void OnDisable()
        {
            if (rawBigImage != null)
            {
                if (rawBigImage.texture != null)
                {
                    if (rawBigImage.texture != _basebar_bg)
                    {
                        UnityEngine.Object.Destroy(rawBigImage.texture);
                        rawBigImage.texture = _basebar_bg;
                    }
                }
            }
            // Lets the next SetContentList send the page info again once the view is shown anew.
            _isFirstTime = true;
        }

        public void SetContentList(TopticListVO vo, int currentPage = 1)
        {
            // The slots must exist before data is mapped onto them.
            Start();

            ClearTextureMemeory();

            // The page is stored before the null check, so bad data still changes it but returns
            // before the items or the total change.
            _currentPage = currentPage;

            if (vo == null ||vo.data == null || vo.data.list == null)
            {
                Debug.LogError("Data has some error!");
                return;
            }

            // "total" must be an integer string, since int.Parse throws otherwise.
            _totalCount = int.Parse(vo.data.total);

            _currentDataList = new List<CommonListItemVO>(vo.data.list);

            if (_isFirstTime)
            {
                // Started before ResetView, but because the coroutine waits a frame it reads
                // _totalCount and _currentPage after this call has finished.
                StartCoroutine(SendPageNotifyCor());
                _isFirstTime = false;
            }

            // Mathf.Clamp with a maximum equal to the value only raises values below 1: page 0
            // becomes 1 and page 4 stays 4.
            ResetCurrentPageData(Mathf.Clamp(_currentPage, 1, _currentPage));
        }

        public void ResetCurrentPageData(int page = -1)
        {
            // The default of -1 keeps the current page and only redraws.
            if (page != -1)
            {
                _currentPage = page;
            }
            ResetView();
        }

        private void ResetView()
        {
            // Items beyond the number of slots are skipped, so with 6 slots and 8 items only the
            // first 6 show.
            for (int i = 0; i < _currentDataList.Count; i++)
            {
                if (i > _itemBtnList.Count - 1)
                {
                    continue;
                }

                if (!_itemBtnList[i].gameObject.activeInHierarchy)
                {
                    _itemBtnList[i].gameObject.SetActive(true);
                }
                var bfBtn = _itemBtnList[i];

                SetLabel(bfBtn.gameObject, "Text", _currentDataList[i].title, 7);

                AddTexture("ShowImage", bfBtn.gameObject, _currentDataList[i].pic_url);

                // Each filled slot is announced with its item so a listener can adjust that button
                // for the item.
                App.Notifier.SendNotification("CheckButtonFunction", bfBtn.gameObject, _currentDataList[i]);

                // type is a numeric string. Category and Bangdan items send clicks to
                // "ListViewCenterProcess" and all other items to "DetailViewCenterProcess", on
                // both the inner DetailBtn and the slot itself.
                if (int.Parse(_currentDataList[i].type) == (int)GlobalContentype.Category || int.Parse(_currentDataList[i].type) == (int)GlobalContentype.Bangdan)
                {
                    SetBtnClickMethod("DetailBtn", bfBtn.gameObject, "ListViewCenterProcess", _currentDataList[i]);
                    SetBtnClickMethod(bfBtn.gameObject, "ListViewCenterProcess", _currentDataList[i]);
                }
                else
                {
                    SetBtnClickMethod("DetailBtn", bfBtn.gameObject, "DetailViewCenterProcess", _currentDataList[i]);
                    SetBtnClickMethod(bfBtn.gameObject, "DetailViewCenterProcess", _currentDataList[i]);
                }
            }
            // Slots past the item count are hidden; with 4 items and 6 slots, slots 4 and 5 are
            // hidden.
            for (int i = _currentDataList.Count; i < _itemBtnList.Count; i++)
            {
                if (_itemBtnList[i].gameObject.activeInHierarchy)
                {
                    _itemBtnList[i].gameObject.SetActive(false);
                }
            }
        }

        public IEnumerator SendPageNotifyCor()
        {
            // Waits one frame before building the page info.
            yield return 0;

            PageViewInfo pageViewInfo = new PageViewInfo();
            // Ceiling of total divided by slots: a total of 13 with 6 slots gives 13 / 6 = 2, plus
            // 1 for the remainder, so 3 pages; a total of 12 gives exactly 2.
            pageViewInfo.allPageCount = (_totalCount % (_maxCount) == 0 ? 0 : 1) + _totalCount / _maxCount;
            // Name of the notification the page control sends when a page is clicked.
            pageViewInfo.clickPageNotify = "TopicListFlipOver";
            pageViewInfo.currentPage = _currentPage;

            App.Notifier.SendNotification("InitPageViewInfo", pageViewInfo);
        }
    }
}
