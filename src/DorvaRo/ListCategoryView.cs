/*
 * Shows a left category list built from child BFButtons, binding each to a CommonNavLeftData and
 * highlighting the entry matching the current nav id. Start collects the background and buttons
 * once, and both public methods call it first so they work whether or not Unity has already run
 * it. SetItemContent fills, selects and wires the buttons and hides unused ones;
 * SetLeftViewDiabale hides the background and every button.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DorvaRo
{
	public class ListCategoryView : BaseView
	{
        private GameObject _BG;

        /// <summary>
        /// Filled in child order by Start; button i shows datas[i].
        /// </summary>
        private List<BFButton> _contentItems=new List<BFButton>();

		/// <summary>
		/// Guards Start so buttons are collected once, whichever of Unity or a caller invokes it
		/// first.
		/// </summary>
		private bool _isStart;
        public override void ViewBind()
		{
			base.ViewBind();
			RegisterAction( typeof( ListCategoryViewAction ).Name );
		}

		public void Start() {
            if (_isStart)
            {
                return;
            }
            _isStart = true;

            _BG = GetChild("BG");

            foreach (Transform t in transform)
            {
				BFButton btn=t.GetComponent<BFButton>();
				if(btn!=null)
				{
					_contentItems.Add(btn);
				}
            }
        }

        public void SetItemContent(CommonNavLeftData[] datas,int currentId)
        {
            Start();
            if(!_BG.gameObject.activeInHierarchy)
            {
                _BG.SetActive(true);
            }
            //currentId if 0 0 no current
			Debug.LogError("Left Nav CommonNavLeftData : " + currentId);
            ////// clear others
            for (int i = 0; i < _contentItems.Count; i++)
            {
                // Every button is reset to normal, then the first button is selected when
                // currentId is 0 or less, otherwise the button whose nav_id parses to currentId.
                _contentItems[i].SetNormal();
            }
            //// set default
            if (currentId <= 0)
            {
                _contentItems[0].SetSelectable();
            }

            for (int i = 0; i < datas.Length; i++)
            {
				// Entries beyond the number of buttons are skipped, e.g. 10 entries with 8 buttons
				// shows only the first 8.
				if( i > _contentItems.Count - 1 )
				{
					continue;
				}
				if(!_contentItems[i].gameObject.activeInHierarchy)
				{
					_contentItems[i].gameObject.SetActive(true);
				}
                CommonNavLeftData itemData= datas[i];
                BFButton btn=_contentItems[i];
				btn.Data = itemData;

                // 设置按钮， 如果跳转的目录与此按钮一致，设置按钮为选中状态
                if (currentId == int.Parse(datas[i].nav_id)&&currentId>0)
                {
                    btn.SetSelectable();
                }
                // The closure captures this iteration's itemData and btn, so each button acts on
                // its own entry.
                btn.onClick = delegate()
                {

                    ViewInfo info = App.UIMgr.GetTopStackView();
                    // 更新 nav info
                    if (int.Parse(itemData.type) != (int)GlobalContentype.Topic)
                    {
                        info.SetCurrentNavId(itemData.nav_id);
                    }
                    // 云发现
                    if (itemData.nav_id == "-1")
                    {
                        // This writes into the bound entry itself, so the type and subtype sent
                        // below, and on any later click, are "-1" and "1".
                        itemData.type = "-1";
                        itemData.subtype = "1";
                    }
                    //// 上一层级通知
                    App.Notifier.SendNotification("OpenChannelColumnCenterViewByType", itemData);
                    ////点击的时候获取
                    ViewInfo viewInfo= App.UIMgr.GetTopStackView();
                    viewInfo.SetBindRequestData(itemData.type, itemData.subtype, itemData.url, null, null, null);

                    // Only the other buttons are reset; the clicked button's own state is not
                    // changed here.
                    for (int j = 0; j < _contentItems.Count; j++)
                    {
                        if (_contentItems[j] != btn)
                        {
                            _contentItems[j].SetNormal();
                        }
                    }

                };
                SetLabel(_contentItems[i].gameObject, "Text", itemData.title, 7);
            }
            // Buttons past the data length are hidden, e.g. 3 entries with 8 buttons hides buttons
            // 3 to 7.
            for (int i = datas.Length; i < _contentItems.Count; i++)
            {
				if(_contentItems[i].gameObject.activeInHierarchy)
                	_contentItems[i].gameObject.SetActive(false);
            }
        }

        public void SetLeftViewDiabale()
        {
            Start(); 
            if(_BG.gameObject.activeInHierarchy)
            {
                _BG.SetActive(false);
            }
            for (int i = 0; i < _contentItems.Count; i++)
            {
                BFButton btn = _contentItems[i];
				if(btn.gameObject.activeInHierarchy)
                	btn.gameObject.gameObject.SetActive(false);
            }

        }
	}
}
