/*
 * Shows one page of list items on a fixed set of child BFButtons and reports paging info to a page
 * indicator. SetItemContent is the entry point: it stores the page's items, total count and
 * content type, starts a coroutine that sends "InitPageViewInfo" one frame later on the first fill
 * since the view was disabled or whenever page 1 arrives, and then redraws through
 * ResetCurrentPageData and ResetView. The page size is the number of child buttons, and the page
 * count is derived from it. ClearItemContent hides every item, returns to page 1 and shows the
 * empty background.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Horizon;

namespace DorvaRo
{



	public class ListDetailsView : BaseView
	{
		// current all item
        private List<CommonListItemVO> _currentDataList=new List<CommonListItemVO>();
        /// <summary>
        /// 1-based; decides whether Bangdan items show their rank image.
        /// </summary>
        private int _currentPage=1;
        private List<BFButton> _contentItems=new List<BFButton>();
        /// <summary>
        /// True until the first SetItemContent after enabling; OnDisable sets it back so page info
        /// is sent again when the view returns.
        /// </summary>
        private bool _isFirstTime=true;
		private List<CommonListItemVO> _dataList;
		/// <summary>
		/// Number of child buttons, set by Start and used as the number of items per page.
		/// </summary>
		private int _maxCount;
        private GlobalContentype _globalContentype;
        private int _totalDataCount;
		private bool _isStart;

		[SerializeField]
		private GameObject _bgObj;

		public override void ViewBind()
		{
			base.ViewBind();
			RegisterAction( typeof( ListDetailsViewAction ).Name );
		}

		/// <summary>
		/// Only re-registers the action, without running base.ViewBind again.
		/// </summary>
		public override void ReOpen()
		{
			RegisterAction( typeof( ListDetailsViewAction ).Name );
		}

		public void Start()
		{
			if (_isStart)
			{
				return;
			}
			_isStart = true;

			// If buttons were already collected, returns without recounting _maxCount.
			if (_contentItems.Count > 0)
			{
				return;
			}

			foreach (Transform t in transform)
			{
				BFButton btn = t.GetComponent<BFButton>();
				if (btn != null)
				{
					_contentItems.Add(btn);
				}
			}

			_maxCount = _contentItems.Count;
		}

        public void OnDisable()
        {
            _isFirstTime=true;
        }

        #region NewCode

		/// <summary>
		/// Sets the item content.
		/// </summary>
		/// <param name="datas">Datas.</param>
		/// <param name="pageNum">Page number.</param>
		/// <param name="totalItemCount">Total item count.</param>
		/// <param name="type">Type.</param>
        public void SetItemContent(CommonListItemVO[] datas, int pageNum, int totalItemCount, GlobalContentype type)
        {
            Start();
            ClearTextureMemeory();
            // An empty page shows the background in place of items.
            if (datas.Length == 0)
            {
                SetBg(true);
            }
            else
            {
                SetBg(false);
            }


            _currentDataList.Clear();
            _totalDataCount=totalItemCount;
            // The list is built as a copy of datas, so later changes to the array do not reach it.
            _currentDataList=new List<CommonListItemVO>(datas);
            _globalContentype=type;
            // The coroutine is started before ResetCurrentPageData, but it waits a frame, so it
            // reads _currentPage after the new page has been set.
            if(_isFirstTime||pageNum==1)
            {
                StartCoroutine(SendPageNotifyCor());
            }
            _isFirstTime=false;
            ResetCurrentPageData(pageNum);
        }

		/// <summary>
		/// Resets the current page data.
		/// </summary>
		/// <param name="page">Page.</param>
        public void ResetCurrentPageData(int page=-1)
        {
            // -1 keeps the current page, so a caller can redraw without changing it.
            if(page!=-1)
            {
                _currentPage=page;
            }
            ResetView();

        }

        private void ResetView()
        {
            for (int i = 0; i < _currentDataList.Count; i++)
            {
                // Items beyond the button count are logged and dropped.
                if (i >= _maxCount)
                {
                	Debug.LogError( "_currentDataList.Count one page count more than length : " + i + ", max = " + _maxCount );
                    break;
                }
				if( !_contentItems[ i ].gameObject.activeInHierarchy )
				{
					_contentItems[ i ].gameObject.SetActive( true );
				}
				CommonListItemVO itemData = _currentDataList[i];
				BFButton btn = _contentItems[i];

                // Rank images show only for Bangdan content on page 1; other pages and types hide
                // them.
                if (_globalContentype == GlobalContentype.Bangdan)
                {
                    //第一页时显示排名
                    if (_currentPage == 1)
                    {
                        Util.SetActiveRecursive(btn.gameObject, "RankImage", true);
                    }
                    else
                    {
                        Util.SetActiveRecursive(btn.gameObject, "RankImage", false);
                    }
                }
                else
                {
                    Util.SetActiveRecursive(btn.gameObject, "RankImage", false);
                }

				btn.Data = itemData;

                App.Notifier.SendNotification("CheckButtonFunction", btn.gameObject, itemData);
                //跳转类型 type= 11 二级目录列表 type_nav_id；  14 三级目录列表 type_nav_id；  
                // 其他跳转 type_nav_id 为详情详情 ，带进度xx的为进度，其他进入详情加载数据
                int type = int.Parse(itemData.type);
                // Category and Bangdan items get the list handler, all others the detail handler;
                // both the button and its DetailBtn child receive the same handler and data.
                if (type == (int)GlobalContentype.Category || type == (int)GlobalContentype.Bangdan)
                {
                    SetBtnClickMethod(btn.gameObject, "ListViewCenterProcess", _currentDataList[i]);
                    SetBtnClickMethod("DetailBtn", btn.gameObject, "ListViewCenterProcess", _currentDataList[i]);
                }
                else
                {
                    SetBtnClickMethod(btn.gameObject, "DetailViewCenterProcess", _currentDataList[i]);
                    SetBtnClickMethod("DetailBtn", btn.gameObject, "DetailViewCenterProcess", _currentDataList[i]);
                }

				SetLabel(_contentItems[i].gameObject, "ListText", itemData.title);

				AddTexture("ShowImage",btn.gameObject, itemData.pic_url );

			}
            // Hides buttons after the last item, e.g. 5 items with 12 buttons hides buttons 5 to
            // 11.
            for (int i = _currentDataList.Count; i < _maxCount; i++)
            {
				if( _contentItems[ i ].gameObject.activeInHierarchy )
					_contentItems[ i ].gameObject.SetActive( false );
            }
        }

        // send notify
        public IEnumerator SendPageNotifyCor()
        {
            // Waits one frame before building the page info.
            yield return 0;
            PageViewInfo info=new PageViewInfo();
            // Ceiling division: 25 items at 12 per page gives 25 % 12 = 1, so 1 + 2 = 3 pages; 24
            // gives 0 + 2 = 2; 0 gives 0.
            info.allPageCount=(_totalDataCount%_maxCount==0?0:1)+_totalDataCount/_maxCount;
            info.clickPageNotify="ListDetailsFlipOver";
            info.currentPage=_currentPage;
            App.Notifier.SendNotification("InitPageViewInfo", info);
        }

        /// <summary>
        /// Hides every item, goes back to page 1 and shows the empty background.
        /// </summary>
        public void ClearItemContent()
        {
            for (int i = 0; i < _contentItems.Count; i++)
            {
				if( _contentItems[ i ].gameObject.activeInHierarchy )
                	_contentItems[i].gameObject.SetActive(false);
            }
            // Resets to page 1 before the coroutine runs, so the indicator receives page 1.
            _currentPage = 1;
            _currentDataList.Clear();
            StartCoroutine(SendPageNotifyCor());
            SetBg(true);
        }

		/// <summary>
		/// Sets the background.
		/// </summary>
		/// <param name="isShow">If set to <c>true</c> is show.</param>
		public void SetBg(bool isShow)
		{
			_bgObj.SetActive(isShow);
		}
        #endregion
	}
}
