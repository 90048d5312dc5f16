using System;
using UnityEngine;

namespace DorvaRo
{
    /// <summary>
    /// Base of everything the gaze or the controller can focus and click. It holds the focus and
    /// click handlers, and tells CenterCross when a panel gains or loses the focus, so the OK
    /// button of the controller clicks the panel the user looks at.
    /// </summary>
    public class BFFocusNavigation : BFNodeBase
    {
        /// <summary>
        /// Whatever the owner keeps with the item for its click handler, such as a track index.
        /// </summary>
        public object actionData;
        /// <summary>
        /// Runs on a click, see OnClick.
        /// </summary>
        public Action onClick;
        /// <summary>
        /// Runs when the panel gains the focus.
        /// </summary>
        public Action getFocus;
        /// <summary>
        /// Runs when the panel loses the focus.
        /// </summary>
        public Action lostFocus;

        private bool _isSelected = false;

        /// <summary>
        /// True while the panel has the focus. Setting it tells CenterCross, which keeps the
        /// focused panel as its CurrentNode.
        /// </summary>
        public bool isSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                _isSelected = value;
                BFSelectablePanel panel = this as BFSelectablePanel;
                if (panel == null || CenterCross.Instance == null)
                {
                    return;
                }
                if (value)
                {
                    CenterCross.Instance.OnNodeFocus(panel);
                }
                else
                {
                    CenterCross.Instance.OnNodeLostFocus(panel);
                }
            }
        }

        /// <summary>
        /// Subclasses call this first from their own OnEnable. A panel comes back without the
        /// focus; the pointer has to enter it again.
        /// </summary>
        public virtual void OnEnable()
        {
            _isSelected = false;
        }

        /// <summary>
        /// Runs onClick when one is set.
        /// </summary>
        public override void OnClick()
        {
            if (onClick != null)
            {
                onClick();
            }
        }
    }
}
