/*
 * The top navigation strip of the market page. OnEnable collects the direct BFButton children the
 * first time, and on every later enable resets the selection to the first button. SetItemContent
 * binds each nav record to the button at the same index, with a click that resets the other
 * buttons and sends "OpenChannelColumnCenterViewByType" with that record.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DorvaRo
{
    public class MarketNavigationView : BaseView
    {
        #region Internal implementation
        private bool _isStart = false;
        private List<BFButton> _contentItems = new List<BFButton>();
        #endregion

        public MarketNavigationView()
        {
        }

        #region UGUI system
        public override void ViewBind()
        {
            base.ViewBind();
            //view action apply;
            RegisterAction(typeof(MarketNavigationViewAction).Name);
        }

        public void OnEnable()
        {
            // Later enables mark every button after the first as normal and select the first one.
            if (_isStart)
            {
                for(int i=1;i<_contentItems.Count;i++)
                {
                    _contentItems[i].SetNormal();
                }
                _contentItems[0].SetSelectable();
                return;
            }
               
            _isStart = true;
            foreach (Transform child in transform)
            {
                var item = child.GetComponent<BFButton>();
                if (item != null)
                {
                    _contentItems.Add(item);
                }
            }
            // The first enable requires at least one BFButton child, since index 0 is selected.
            _contentItems[0].SetSelectable();
        }

        #endregion

        #region Event handling
        public void SetItemContent(CommonNavLeftData[] datas)
        {
            Start();
            for (int i = 0; i < datas.Length; i++)
            {
                CommonNavLeftData itemData = datas[i];
                
                BFButton btn = _contentItems[i];
                btn.Data = itemData;
                // btn and itemData are declared inside the loop, so each closure keeps its own
                // pair. Assigning onClick replaces any handler from an earlier call.
                btn.onClick = () =>
                {
                    for(int j=0;j<_contentItems.Count;j++)
                    {
                        if(_contentItems[j] != btn)
                        {
                            // Every button except the clicked one is reset to normal.
                            _contentItems[j].SetNormal();
                        }
                    }
                    App.Notifier.SendNotification("OpenChannelColumnCenterViewByType", itemData);
                };
                
                SetLabel(_contentItems[i].gameObject, "Text", itemData.title);
            }
        }
        #endregion
    }
}
