/*
 * Drives the home screen's top navigation tabs, one per child of this object. Start collects the
 * children into _headItemList once and gives each a default click handler. SetContent then
 * relabels the tabs from nav data and replaces the handlers; each handler highlights the clicked
 * tab and sends the notification that opens its page. _currentNavId and _currentNavIndex hold the
 * open page and the highlighted tab, so a click skips reopening the current page, and
 * ClickBtnByDirection moves from the index. SetSelectNav highlights a tab from outside; nav id
 * "100001" stands for the local tab in the fourth slot.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace DorvaRo
{
    public class HomeHeadView : BaseView
    {
        public BFButton recommandBtn;
        public BFButton videoBtn;
        public BFButton marketBtn;
        public BFButton localBtn;

        public string _gCurrentSelectNavId = "-1000";
        public List<ContentItem> _headItemList = new List<ContentItem>();

        /// <summary>
        /// Maps a nav id to the notification that opens its page. Only 11, 13, 14 and -1 are
        /// present, so SwitchHeadNavView throws for any other id.
        /// </summary>
        private Dictionary<int, string> _dic = new Dictionary<int, string>();
        /// <summary>
        /// -10009 means no page is open yet; OnDisable restores it so the next click after
        /// re-enabling opens its page again.
        /// </summary>
        private int _currentNavId = -10009;
        /// <summary>
        /// Lets Start run only once, since SetContent and SetSelectNav call it directly and Unity
        /// calls it too.
        /// </summary>
        private bool _isStart = false;
        private int _currentNavIndex = 0;

        public override void ViewBind()
        {
            base.ViewBind();
            RegisterAction(typeof(HomeHeadViewAction).Name);
        }

        void Start()
        {
            base.Start();
            if (_isStart)
            {
                return;
            }
            _isStart = true;
            // Tabs are numbered from 1 here; SetContent later renumbers them from 0.
            int i = 1;
            foreach (Transform trans in transform)
            {                                
                _headItemList.Add(trans.GetComponent<ContentItem>());

                var btn = trans.GetComponent<BFButton>();
                btn.Data = i;
                btn.onClick = delegate()
                {
                    for (int j = 0; j < _headItemList.Count; j++)
                    {
                        if (_headItemList[j].transform != trans)
                        {
                            var otherBtn = _headItemList[j].GetComponent<BFButton>();
                            otherBtn.SetNormal();
                        }
                    }
                    // ClickBtnByDirection counts the tabs from 0.
                    _currentNavIndex = (int)btn.Data - 1;

                    if ((int)btn.Data == 4)//本地目录
                    {
                        App.Notifier.SendNotification("OpenHomeLocalView", trans.GetComponent<ContentItem>().Data, 1);
                    }
                    else
                    {
                        // Default handlers for the other tabs send the local tab's id, then open
                        // the head view or the network error view.
                        App.Notifier.SendNotification("SetHeadNavSelectNavID", "100001");


                        if (!Services.PublicService.IsNetWorkReachable())
                        {
                            App.Notifier.SendNotification("OpenNetErrorViewAction");
                        }
                        else
                        {
                            App.Notifier.SendNotification("OpenHomeHeadView");
                        }
                    }
                };
                //最后一项为本地目录 参数更换
                if (i == 4)
                {
                    HeadNavItemData vo = new HeadNavItemData();
                    vo.type = "-1";
                    vo.subtype = "3";
                    vo.nav_id = "100001";
                    trans.GetComponent<ContentItem>().Data = vo;
                }
                i++;
            }

            // The once-only guard in Start keeps these Add calls from throwing on duplicate keys.
            _dic.Add(11, "OpenRecommandView");
			_dic.Add(13, "OpenHomeVideoView");
			_dic.Add(14, "OpenHomeMarketView");
            _dic.Add(-1, "OpenHomeLocalView");
        }

        public override void OnOpen()
        {
			base.OnOpen();
        }
        
        public void ClickBtnByDirection(int step)
        {
            if (_headItemList.Count == 0)
            {
                return;
            }

            // The step is e.g. -1 or +1. At the ends the index is clamped and no click
            // happens, so holding a direction stops at the first or last tab.
            _currentNavIndex += step;

            if (_currentNavIndex < 0)
            {
                _currentNavIndex = 0;
                return;
            }
            else if (_currentNavIndex > _headItemList.Count - 1)
            {
                _currentNavIndex = _headItemList.Count - 1;
                return;
            }
            
            Debug.LogError("_currentNavIndex : " + _currentNavIndex);
            var btn = _headItemList[_currentNavIndex].GetComponent<BFButton>();
            // Runs the tab's click handler as if it were clicked, then highlights the tab, since
            // the handler only resets the other tabs.
            btn.onClick.Invoke();
            btn.SetSelectable();
        }

        void SwitchHeadNavView(int resId, object arg)
        {
            if (_currentNavId == resId)
            {
                return;
            }
            _currentNavId = resId;
            App.Notifier.SendNotification(_dic[resId], arg);
        }

        public void SetContent(HeadNavVO vo, string curSelectNavId = "-1000")
        {
            Start();
            if (vo == null)
            {
                Debug.LogError("vo is null !");
                return;
            }
            HeadNavItemData[] items = vo.data.top_nav;

            // With three nav items the bar is moved 100 units right; this happens on every such
            // call.
            if (items.Length == 3)
            {
                RectTransform rect = gameObject.GetComponent<RectTransform>();
                rect.anchoredPosition = new Vector2(rect.anchoredPosition.x + 100, rect.anchoredPosition.y);
            }
            for (var i = 0; i < items.Length; i++)
            {
                // tempIndex gives each handler its own copy of i for routing.
                int tempIndex = i;
                // Nav items beyond the available tabs are ignored.
                if (i >= _headItemList.Count)
                {
                    continue;
                }
                var item = _headItemList[i];
                var navdata = items[i];
                item.Data = navdata;
                SetLabel(item.gameObject, "Text", navdata.title, -1);

                var btn = SetBFButtonData(item.gameObject, navdata);
                // Indexed from 0, matching ClickBtnByDirection.
                btn.Data = i;
                btn.onClick = delegate()
                {
                    for (int j = 0; j < _headItemList.Count; j++)
                    {
                        if (_headItemList[j] != item)
                        {
                            var otherBtn = _headItemList[j].GetComponent<BFButton>();
                            otherBtn.SetNormal();
                        }
                    }
                    _currentNavIndex = (int)btn.Data;
                    int navID = int.Parse(navdata.nav_id);
                    // Clicking the tab of the page already open only updates the index.
                    if (_currentNavId == navID)
                    {
                        return;
                    }

                    // -100 stands for a missing type, which only matters for the local check
                    // below.
                    int type = -100;
                    if (navdata.type != null)
                    {
                        type = int.Parse(navdata.type); //-1 本地 
                    }

                    _currentNavId = navID;
                    // Routing goes by slot and type: slot 0 opens recommended, type -1 opens
                    // local, slot 1 opens video, and anything else opens market. For example, type
                    // -1 in slot 0 still opens recommended.
                    if (tempIndex == 0)
                    {
                        App.Notifier.SendNotification("OpenRecommandView", navdata);
                    }
                    else if (type == -1)
                    {
                        App.Notifier.SendNotification("OpenHomeLocalView", navdata, 1);
                    }
                    else if (tempIndex == 1)
                    {
                        App.Notifier.SendNotification("OpenHomeVideoView", navdata);
                    }
                    else
                    {
                        App.Notifier.SendNotification("OpenHomeMarketView", navdata);
                    }
                };
                // With the default "-1000" the first tab is clicked, so its page opens; a matching
                // nav id only highlights its tab without opening a page.
                if (i == 0 && curSelectNavId == "-1000")//选择第一个
                {
                    btn.onClick.Invoke();
                    btn.SetSelectable();
                }
                else if (curSelectNavId == navdata.nav_id)
                {
                    _currentNavIndex = i;
                    //本地特殊状态
                    btn.SetSelectable();
                }
                else
                {
                    btn.SetNormal();
                }
                // The tab in slot 3 is highlighted for "100001" even if its nav data has another
                // id.
                if (i == 3 && curSelectNavId == "100001")
                {
                    _currentNavIndex = i;
                    btn.SetSelectable();
                }
            }

            // Tabs without nav data are hidden.
            for (int j = items.Length; j < _headItemList.Count; j++)
            {
                _headItemList[j].gameObject.SetActive(false);
            }
        }

        public void OnDisable()
        {
            _currentNavId = -10009;
        }

        public void SetSelectNav(string curNavId)
        {
            Start();
            if (_headItemList == null)
            {
                return;
            }
            // "0" leaves the tabs as they are.
            if (curNavId == "0")
            {
                return;
            }
            // While the object is active, selection waits one frame in a coroutine. Unity cannot
            // start coroutines on an inactive object, so otherwise it is applied at once.
            if (gameObject.activeInHierarchy)
            {
                StartCoroutine(WaitForSetSelectNav(curNavId));
            }
            else
            {
                SetSelectNavWhenActive(curNavId);
            }
        }

        public IEnumerator WaitForSetSelectNav(string curNavId)
        {
            yield return null;
            SetSelectNavWhenActive(curNavId);
        }

        public void SetSelectNavWhenActive(string curNavId)
        {
            // The top view on the UI stack also records the nav id.
            ViewInfo topView = App.UIMgr.GetTopStackView();
            if (topView != null)
            {
                topView.SetHeadNavData(curNavId);
            }
            for (int i = 0; i < _headItemList.Count; i++)
            {
                var item = _headItemList[i];
                var btn = item.gameObject.GetComponent<BFButton>();
                HeadNavItemData itemData = null;
                if (item.Data is HeadNavItemData)
                {
                    itemData = (HeadNavItemData)item.Data;
                }
                if (itemData != null && itemData.nav_id == curNavId)
                {
                    // Setting _currentNavId means a later click on this tab does not reopen its
                    // page.
                    _currentNavId = int.Parse(curNavId);
                    _currentNavIndex = i;
                    btn.SetSelectable();
                }
                else
                {
                    btn.SetNormal();
                }
            }

            // The local id highlights the last tab and sets index 3, the local slot in a four-tab
            // bar. It also opens the local view with local nav data if that view is not shown.
            if (curNavId == "100001")
            {
                _headItemList[_headItemList.Count - 1].GetComponent<BFButton>().SetSelectable();
                _currentNavIndex = 3;
                if (!App.UIMgr.IsViewShow("HomeLocalView"))
                {
                    HeadNavItemData vo = new HeadNavItemData();
                    vo.type = "-1";
                    vo.subtype = "3";
                    App.Notifier.SendNotification("OpenHomeLocalView", vo, 1);
                }
            }
        }
    }
}
