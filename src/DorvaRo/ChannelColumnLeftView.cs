/*
 * Left nav column of up to five buttons filled from CommonNavLeftData. The first enable collects
 * the BFButton children and the panel height; each later enable resets the selection to the first
 * button. SetItemContent chooses an icon set, activates and labels one button per entry, sizes and
 * stacks them evenly down the panel, selects one, and hides the rest. A click forwards the entry
 * to the center column, records it on the top stack view, and sets the other buttons to normal.
 */
using UnityEngine;
using UnityEngine.UI;
using Horizon;

using System.Collections.Generic;


namespace DorvaRo{
    public class ChannelColumnLeftView : BaseView
    {
		/// <summary>
		/// Panel height read once on the first enable; CaculateItemPosition divides it among the
		/// visible buttons.
		/// </summary>
		private float _navHeight;
		private bool _isStart;
		private List<BFButton> _contentItems = new List<BFButton>();

		/// <summary>
		/// Gap between buttons: 14 for any count except 5, which uses 11.5.
		/// </summary>
		private float _fourItemSpace = 14;
		private float _fiveItemSpace = 11.5F;
        
        public ChannelColumnLeftView()
            : base()
        {
        }

        public override void ViewBind()
        {
            base.ViewBind();
            RegisterAction(typeof(ChannelColumnLeftViewAction).Name);
        }

		public void OnEnable() { 
            base.OnEnable();
            if (_isStart)
            {
                // A re-enable keeps the cached buttons, sets all but the first to normal with
                // hidden icon and text, and then selects the first.
                for (int i = 1; i < _contentItems.Count; i++)
                {
                    _contentItems[i].SetNormal();
                    SetLeftItemActiveState(false, _contentItems[i].gameObject);
                }
                _contentItems[0].SetSelectable();
            }
            else {
                _isStart = true;
                _navHeight = this.gameObject.GetComponent<RectTransform>().sizeDelta.y;
                // Only direct children that have a BFButton are collected, in hierarchy order,
                // which fixes the data index and icon name each button receives. At least one is
                // required, because index 0 is selected next.
                foreach (Transform itemTransform in transform)
                {
                    BFButton itemButton = itemTransform.GetComponent<BFButton>();
                    if (itemButton != null)
                    {
                        _contentItems.Add(itemButton);
                        SetLeftItemActiveState(false, itemButton.gameObject);
                    }
                }
                _contentItems[0].SetSelectable();
            }
		}

		/// <summary>
		/// Hides the icon and text of every button child; the button objects themselves stay
		/// active.
		/// </summary>
		public void OnDisable(){
			foreach (Transform itemTransform in transform)
			{
				BFButton itemButton = itemTransform.GetComponent<BFButton>();
				if (itemButton != null)
				{
					SetLeftItemActiveState(false,itemButton.gameObject);
				}

			}
		}

		/// <summary>
		/// Toggles only the Image on the child "icon" and the Text on the child "Text"; both
		/// children must exist.
		/// </summary>
		public void SetLeftItemActiveState(bool isActive,GameObject obj){
			Image leftIcon = GetChildWight<Image> ("icon", obj);
			leftIcon.enabled = isActive;

			Text leftText = GetChildWight<Text> ("Text", obj);
			leftText.enabled = isActive;
		}

		void CaculateItemPosition(RectTransform curTrans, int totalItemCount, int currentIndex)
		{
			float space = _fourItemSpace;
			if (totalItemCount == 5)
			{
				space = _fiveItemSpace;
			}
			// Worked example: a 700 panel with 4 items gives (700 - 3*14)/4 = 164.5. Index 2 then
			// sits at 82.25 + 329 + 28 = 439.25 below the top, since y is negated.
			float itemHeight = ((_navHeight - space * (totalItemCount - 1)) / totalItemCount);
			// Using the value itself as the minimum means the clamp only caps the height at 166;
			// smaller heights pass through unchanged.
			itemHeight  = Mathf.Clamp(itemHeight , itemHeight , 166);
			curTrans.sizeDelta = new Vector2(curTrans.sizeDelta.x, itemHeight);
			float y = (itemHeight / 2.0f) + currentIndex * itemHeight + currentIndex * space ;
			curTrans.anchoredPosition = new Vector2(curTrans.anchoredPosition.x, y * -1);
		}

		public void SetItemContent(CommonNavLeftData[] datas, string currentSelectNavId = "-1000")
        {
            Start();
            // If any title is "游戏" or "软件", the first icon set is used for every button; otherwise
            // the second set is used.
            bool isSoftware = false;
            for (int i = 0; datas != null && i < datas.Length; ++i) {
                if (datas[i].title == "游戏") {
                    isSoftware = true;
                    break;
                } else if (datas[i].title == "软件") {
                    isSoftware = true;
                    break;
                }
            }
            string[] tempNavIcons = null;
            if (isSoftware)
            {
                tempNavIcons = new string[] {"game", "software", "boon", "classification", "ranking" };
            }
            else {
                tempNavIcons = new string[] { "3DVR", "movie", "panorama3d", "TV", "TV" };
            }
                       
			// With no data, every button is hidden and nothing else changes.
			if(datas == null)
			{
				for(int i=0;i<_contentItems.Count;i++)
				{
					if(_contentItems[i].gameObject.activeInHierarchy)
					{
                        _contentItems[i].gameObject.SetActive(false);
					}
				}
                return;
			}
			Debug.LogWarning ("datas.Length : " + datas.Length + ", "+ this.transform.parent);
			for (int i =0;i< datas.Length;i++)
			{
                // At most five entries are shown; the icon arrays also hold five names, so the
                // next check stops at the same bound.
                if (i > 4) {
                    Debug.LogError("datas.Length can't more than 5 at column");
                    break;
                }
                
                if (tempNavIcons == null || i > (tempNavIcons.Length - 1)) {
                    Debug.LogError("tempNavIcons == null || i > (tempNavIcons.Length i= "+ i+ ", length = ");
                    break;
                }
                BFImageConfig bficIcon = _contentItems[i].transform.FindChild("icon").GetComponent<BFImageConfig>();
                bficIcon.imageName = tempNavIcons[i];
                // An already active icon has its OnEnable called directly so that the new
                // imageName is picked up, as activating the object would do.
                if (!_contentItems[i].gameObject.activeInHierarchy)
				{
                    _contentItems[i].gameObject.SetActive(true);
				}else{
                    bficIcon.OnEnable();
                }

                SetLeftItemActiveState(true,_contentItems[i].gameObject);

				// itemData and btn are declared inside the loop, so each click handler captures
				// its own entry and button.
				CommonNavLeftData itemData = datas[i];
				BFButton btn = _contentItems[i];
				btn.Data = itemData;
                // With the default id the first button is selected; otherwise the button whose
                // nav_id matches is selected. If nothing matches, all are normal.
                if (currentSelectNavId == "-1000"&&i == 0 ) {
                    btn.SetSelectable();
                }else if ( itemData.nav_id == currentSelectNavId) {
                    btn.SetSelectable();
                }else {
                    btn.SetNormal();
                }

				CaculateItemPosition(btn.GetComponent<RectTransform>(), datas.Length, i);

				btn.onClick = () =>
				{
                    App.Notifier.SendNotification("OpenChannelColumnCenterViewByType", itemData);

                    ViewInfo viewInfo = App.UIMgr.GetTopStackView();
                    // The head nav's current id is stored with the entry only when head data
                    // exists and the entry type is not 8.
                    if (viewInfo._verticalData != null && viewInfo._verticalData.headData != null && int.Parse(itemData.type)!= 8) {
                        viewInfo.SetBindRequestData(itemData.type, itemData.subtype , itemData.url, itemData.nav_id , viewInfo._verticalData.headData.currentNavId);
                    } else {
                        viewInfo.SetBindRequestData(itemData.type, itemData.subtype, itemData.url);
                    }
                    // Every other button is set to normal; the clicked button's state is not
                    // changed here.
                    for (int j = 0; j < _contentItems.Count; j++)
					{
						if(_contentItems[j] != btn)
						{
							_contentItems[j].SetNormal();
						}
                    }
				};

				SetLabel(_contentItems[i].gameObject, "Text", itemData.title);
				Image btnImage = btn.GetComponent<Image>();
				btnImage.SetAllDirty();
			}
			
			
			// Buttons past the data count are hidden, so a shorter list leaves no stale entries.
			for(int i= datas.Length;i< _contentItems.Count;i++)
			{
                if (_contentItems[i].gameObject.activeInHierarchy)
				{
                    _contentItems[i].gameObject.SetActive(false);
				}
			}
        }
    }
}
