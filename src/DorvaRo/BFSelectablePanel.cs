/*
 * A panel that turns pointer enter/exit and UI select/deselect events into one selected state.
 * Select raises getFocus, shows the margin highlight, sets every hover state to Hover, shows child
 * items and moves the panel to the front; Deselect reverses this and raises lostFocus. Awake is
 * guarded by _isStart so OnEnable can call it safely, and OnEnable points each item's parentPanel
 * back at this panel.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections.Generic;

namespace DorvaRo
{
    public class BFSelectablePanel
        : BFFocusNavigation, ISelectHandler, IPointerClickHandler, IPointerExitHandler, IPointerEnterHandler, IDeselectHandler
    {
        public Transform margin;
        /// <summary>
        /// Child panels shown and hidden together with this panel; each is given parentPanel = this
        /// on enable.
        /// </summary>
        public List<BFSelectablePanel> items = new List<BFSelectablePanel>();
        //父容器
        public BFSelectablePanel parentPanel;
        //切换子类窗口时，父窗口是否保持选中状态
        public bool isParentKeepSelected = false;
        //是否从底部弹出
        public bool isShowInBottom = false;
        /// <summary>
        /// 设置items 显隐
        /// </summary>
        public bool isSetItemActive;

        protected bool _isShow = false;

        /// <summary>
        /// Every BFBaseHoverState on this object; each receives the same state.
        /// </summary>
        BFBaseHoverState[] hoverStates;

        protected bool _isStart = false;

        public virtual void Awake()
        {
            // Repeated calls return here, so OnEnable can call Awake even after Unity already has.
            if (_isStart)
            {
                return;
            }
            _isStart = true;

            hoverStates = gameObject.GetComponents<BFBaseHoverState>();
            if (margin == null)
            {
                // Searches direct children by the name "margin".
                margin = transform.Find("margin");
            }
        }

        public void OnEnable()
        {
            base.OnEnable();
            // Ensures hoverStates and margin are set before the reset below uses them.
            Awake();
            if (margin != null)
            {
                margin.gameObject.SetActive(false);
                // Every enable starts from the unhighlighted state.
                SetSelectableState(SelectabelStateType.Normal);
            }

            for (int i = 0; i < items.Count; i++)
            {
                if(items[i] == null)
                {
                    continue;
                }
                items[i].parentPanel = this;
            }
        }

        public void OnDisable()
        {
            // Disabling runs a full Deselect, so lostFocus fires and the items are hidden.
            Deselect();
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            Select();
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            Deselect();
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            OnClick();
        }

        public void OnSelect(BaseEventData eventData)
        {
            Select();
        }

        public void OnDeselect(BaseEventData eventData)
        {
            Deselect();
        }

        protected virtual void Select()
        {
            isSelected = true;
            if (getFocus != null)
            {
                getFocus();
            }
            
            if (margin != null)
            {
                margin.gameObject.SetActive(true);
                SetSelectableState(SelectabelStateType.Hover);
            }
            // Null entries are skipped, so the list may keep empty slots.
            if (!isSetItemActive)
            {
                for (int i = 0; i < items.Count; i++)
                {
                    if (items[i] != null)
                    {
                        items[i].gameObject.SetActive(true);
                    }
                }
            }
            if (!isShowInBottom)
            {
                // The last sibling is drawn on top; isShowInBottom keeps the current order.
                transform.SetAsLastSibling();
            }
        }

        protected virtual void Deselect()
        {
            isSelected = false;
            if (lostFocus != null)
            {
                lostFocus();
            }
            if (margin != null && margin.gameObject != null)
            {
                margin.gameObject.SetActive(false);
                SetSelectableState(SelectabelStateType.Normal);
            }

            // Same null-tolerant loop as Select, hiding instead of showing.
            if (!isSetItemActive)
            {
                for (int i = 0; i < items.Count; i++)
                {
                    if (items[i] != null)
                    {
                        items[i].gameObject.SetActive(false);
                    }
                }
            }
        }

        void SetSelectableState(SelectabelStateType type)
        {
            if (hoverStates == null)
            {
                return;
            }
            for (int i = 0; i < hoverStates.Length; i++)
            {
                hoverStates[i].SetState(type);
            }
        }
    }
}
