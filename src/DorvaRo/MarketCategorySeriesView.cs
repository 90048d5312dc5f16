/*
 * The right-hand category panel of the market page. Start collects the direct BFButton children
 * once. SetItemContent fills them in order with each record's title and icon and a click route to
 * DetailViewCenterProcess.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DorvaRo
{
    public class MarketCategorySeriesView : BaseView
    {
        #region Internal implementation
        private bool _isStart = false;
        private List<BFButton> _contentItems = new List<BFButton>();
        #endregion

        public MarketCategorySeriesView()
        {
        }

        #region UGUI system
        public override void ViewBind()
        {
            base.ViewBind();
            //view action apply;
            RegisterAction(typeof(MarketCategorySeriesViewAction).Name);
        }

        public void Start()
        {
            // The flag makes the child scan run once, since SetItemContent also calls Start.
            if (_isStart) return;
            _isStart = true;
            foreach (Transform child in transform)
            {
                var item = child.GetComponent<BFButton>();
                if (item != null)
                {
                    _contentItems.Add(item);
                }

            }
        }

        #endregion

        #region Event handling
        public void SetItemContent(CommonNavLeftData[] datas)
        {
            Start();
            for (int i = 0; i < datas.Length; i++)
            {
                CommonNavLeftData itemData = datas[i];
                // Filling stops at the first record without a button. For example, 5 records and 3
                // buttons fill buttons 0 to 2. Buttons beyond the record count keep their earlier
                // content.
                if (i > _contentItems.Count - 1)
                {
                    return;
                }
                BFButton btn = _contentItems[i];
                // The record is stored on the button as well as in its click route.
                btn.Data = itemData;
                SetBtnClickMethod(btn.gameObject, "DetailViewCenterProcess", itemData);

                SetLabel(_contentItems[i].gameObject, "Text", itemData.title);
                AddTexture("Icon", _contentItems[i].gameObject, 
                    itemData.bg, null, false, false, true);
            }
        }
        #endregion
    }
}
