/*
 * Sets up the right side panel: on first Start it collects child BFButtons, wires two fixed
 * buttons to open the skin and user information views, and tells its SideViewAnimation that one
 * item is available.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DorvaRo
{
    public class RecommandRightView : BaseView
    {
        public Transform Shurufa;
        private SideViewAnimation _sideViewAnimation;
        private BFSelectablePanel _bfPanel;
        private List<BFButton> _contentItems=new List<BFButton>();

        private bool _isStart;
        public override void ViewBind()
        {
            base.ViewBind();
            RegisterAction(typeof(RecommandRightViewAction).Name);
        }
        public override void OnCloseAnimStart()
        {
            base.OnCloseAnimStart();
            _sideViewAnimation.SetDisable();
        }

        void Start()
        {
            if (_isStart)
            {
                return;
            }
            _isStart = true;

            foreach (Transform t in transform)
            {
                BFButton btn = t.GetComponent<BFButton>();
                if (btn != null)
                {
                    _contentItems.Add(btn);
                }

                if (t.name == "background")
                {
                    _bfPanel = t.GetComponent<BFSelectablePanel>();
                    if (null == _bfPanel)
                    {
                    }
                }
            }
            _sideViewAnimation = GetComponent<SideViewAnimation>();
            // Indexes 9 and 8 count only children carrying a BFButton, in child order, so the
            // panel needs at least ten such children.
            _contentItems[9].onClick = delegate()
            {
                App.Notifier.SendNotification("OpenSkinPeelerView");
            };
            
            _contentItems[8].onClick = delegate()
            {
                App.Notifier.SendNotification("OpenUserInformationView");
            };

            _sideViewAnimation.SetAvalableItemCount(1);
        }
    }
}
