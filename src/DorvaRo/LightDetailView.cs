/*
 * Brightness detail screen whose only logic is focus handling and a close notice. When
 * selectablePanel loses focus to a current node whose name matches none of this view's
 * BFSelectablePanels, it sends FreshFocus. After closing it sends CloseLightDetailView.
 */
using System;
using System.Linq;
using Horizon;
using UnityEngine;

namespace DorvaRo
{
    /// <summary>
    /// 亮度设置详细界面
    /// </summary>
    public class LightDetailView : BaseView
    {
        /// <summary>
        /// 本手势管理器
        /// </summary>
        [SerializeField]
        private BFSelectablePanel selectablePanel;

        private void Awake()
        {
            BFSelectablePanel[] bfSelectablePanel = gameObject.GetComponentsInChildren<BFSelectablePanel>();
            selectablePanel.lostFocus = new System.Action(() =>
            {
                if (CenterCross.Instance.CurrentNode == null)
                {
                    return;
                }

                // A null current node was handled above, and a name match here means focus stayed
                // inside this view.
                if (bfSelectablePanel.Any(p => p.name == CenterCross.Instance.CurrentNode.name))
                {
                    return;
                }

                App.Notifier.SendNotification("FreshFocus");
            });
        }


        #region view周期函数

        public override void ViewBind()
        {
            base.ViewBind();
            RegisterAction(typeof(LightDetailViewAction).Name);
        }

        public override void OnClose()
        {
            base.OnClose();
            App.Notifier.SendNotification("CloseLightDetailView");
        }
        #endregion
    }
}
