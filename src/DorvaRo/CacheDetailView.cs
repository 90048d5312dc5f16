/*
 * Cache detail screen. On open it subscribes to the Android clean-cache callback, binds ClearBtn
 * to ClearCache and shows the cache size reported by PlayViewDataController. Clearing goes through
 * the public service, and a successful callback replaces the label with 0B instead of reading the
 * size again. On close the view unsubscribes and sends CloseCacheDetailView. Focus that moves to a
 * node outside this view's selectable panels sends FreshFocus.
 */
using System;
using System.Linq;
using Horizon;
using UnityEngine;
using UnityEngine.UI;

namespace DorvaRo
{
    /// <summary>
    /// 缓存详细界面
    /// </summary>
    public class CacheDetailView : BaseView
    {
        [SerializeField]
        private Text cacheText;

        /// <summary>
        /// 本手势管理器
        /// </summary>
        [SerializeField]
        private BFSelectablePanel selectablePanel;

        private PlayViewDataController _playViewDataController;

        private void Awake()
        {
            _playViewDataController = Singleton<PlayViewDataController>.Instance;
            BFSelectablePanel[] bfSelectablePanel = gameObject.GetComponentsInChildren<BFSelectablePanel>();
            selectablePanel.lostFocus = new System.Action(() =>
            {
                if (CenterCross.Instance.CurrentNode == null)
                {
                    return;
                }

                // Matching is by name, so focus on any same-named panel inside this view is
                // ignored.
                if (bfSelectablePanel.Any(p => p.name == CenterCross.Instance.CurrentNode.name))
                {
                    return;
                }

                App.Notifier.SendNotification("FreshFocus");
            });
        }
        #region view周期函数

        public override void OnClose()
        {
            // Pairs with the += in OnOpen, so repeated open/close cycles do not stack handlers on
            // the callback.
            AndroidCallback.Instance.CleanApplicationCacheCallback -= CleanApplicationCacheCallback;
            App.Notifier.SendNotification("CloseCacheDetailView");
            base.OnClose();
        }

        private void CleanApplicationCacheCallback(bool isSuccess)
        {
            if (isSuccess)
            {
                // On success the label shows the fixed text 0B rather than querying the size
                // again.
                ShowLabel(true);
            }
            else
            {
            }
        }

        public override void OnOpen()
        {
            base.OnOpen();
            AndroidCallback.Instance.CleanApplicationCacheCallback += CleanApplicationCacheCallback;
            SetBtnClickMethod("ClearBtn", gameObject, "ClearCache", null);
            ShowLabel();
        }

        public override void ViewBind()
        {
            base.ViewBind();
            RegisterAction(typeof(CacheDetailViewAction).Name);
        }

        #endregion
        /// <summary>
        /// 清除文件
        /// </summary>
        public void ClearCache()
        {
            _playViewDataController.ClearCache();
        }
        /// <summary>
        /// 显示缓存文件
        /// </summary>
        private void ShowLabel(bool isClear = false)
        {
            if (!isClear)
            {
                // Shows the size string from the public service exactly as returned.
                cacheText.text = _playViewDataController.GetCache();
            }
            else
            {
                cacheText.text = "0B";
            }
        }
    }
}
