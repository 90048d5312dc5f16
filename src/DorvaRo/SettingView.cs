/*
 * Runs the settings menu with its light, cache and about buttons, each of which opens a detail
 * popup through a notification when it gains focus. Opening one sets canFocus to false, so later
 * focus events do nothing until SetFocus sets it back to true. SetFocus runs when any of the three
 * buttons loses focus to nothing or to a panel inside this view, and also when the action receives
 * "FreshFocus". The light and cache buttons are faded in or out by changing only their alpha, and
 * OnOpen and OnEnable fade both back in.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace DorvaRo
{
	public class SettingView : BaseView
	{
        /// <summary>
        /// 亮度控制
        /// </summary>
        [SerializeField]
        private BFButton _lightButton;
        /// <summary>
        /// 缓存清理
        /// </summary>
        [SerializeField]
        private BFButton _cacheButton;
        /// <summary>
        /// 关于我们
        /// </summary>
        [SerializeField]
        private BFButton _aboutButton;

        private bool canFocus = true;

	    /// <summary>
	    /// 初始化
	    /// </summary>
	    void Start ()
	    {
            // Collected once at Start; the lostFocus handlers compare the cross's current node
            // against these panels by name only.
            BFSelectablePanel[] bfSelectablePanel = gameObject.GetComponentsInChildren<BFSelectablePanel>();

            _lightButton.getFocus = () =>
	        {
	            // After one button has opened its popup, every further focus event is ignored
	            // until SetFocus runs.
	            if (!canFocus)
	            {
	                return;
	            }

                //界面
				App.Notifier.SendNotification("OpenLightDetailView");
                // The focused button fades out while the other one fades back in, so the open
                // popup appears to take its place.
                SetVisable(_lightButton.gameObject, false);
                SetVisable(_cacheButton.gameObject, true);
                canFocus = false;
	        };
            _cacheButton.getFocus = () =>
            {
                if (!canFocus)
                {
                    return;
                }
                
                //界面
				App.Notifier.SendNotification("OpenCacheDetailView");
                SetVisable(_lightButton.gameObject, true);
                SetVisable(_cacheButton.gameObject, false);
                canFocus = false;
            };
            _aboutButton.getFocus = () =>
            {
                if (!canFocus)
                {
                    return;
                }

                // The about popup leaves both of the other buttons visible and darkens the scene
                // through GraphicController instead.
                SetVisable(_lightButton.gameObject, true);
                SetVisable(_cacheButton.gameObject, true);
                GraphicController.instance.TurnDark();
                //界面
				App.Notifier.SendNotification("OpenAboutDetailView");
                canFocus = false;
            };

	        _aboutButton.lostFocus = () =>
	        {
	            // Focus unlocks only if the pointer moved to nothing or to a panel of this view
	            // whose name matches. Moving to anything outside the view keeps the lock.
	            if (CenterCross.Instance.CurrentNode == null || (CenterCross.Instance.CurrentNode != null && 
	                bfSelectablePanel.Any(p => p.name == CenterCross.Instance.CurrentNode.name)))
	            {
	                SetFocus();
	            }
	        };
	        _cacheButton.lostFocus = () =>
	        {
	            if (CenterCross.Instance.CurrentNode == null || (CenterCross.Instance.CurrentNode != null &&
	                bfSelectablePanel.Any(p => p.name == CenterCross.Instance.CurrentNode.name)))
	            {
	                SetFocus();
	            }
	        };
	        _lightButton.lostFocus = () =>
	        {
	            if (CenterCross.Instance.CurrentNode == null || (CenterCross.Instance.CurrentNode != null &&
	                bfSelectablePanel.Any(p => p.name == CenterCross.Instance.CurrentNode.name)))
	            {
	                SetFocus();
	            }
	        };
	    }

        public override void OnOpen()
        {
            base.OnOpen();
            SetVisable(_lightButton.gameObject, true);
            SetVisable(_cacheButton.gameObject, true);
        }

        void OnEnable()
        {
            SetVisable(_lightButton.gameObject, true);
            SetVisable(_cacheButton.gameObject, true);
        }

        public override void ViewBind()
        {
            base.ViewBind();
			RegisterAction(typeof(SettingViewAction).Name);
        }

        #region 设置界面的显隐和焦点
        /// <summary>
        /// Requires children named "image", "image (1)" and "nameText" that carry an Image and a
        /// Text, or this throws. Only the alpha changes, to 1 or 0 on white, and the objects stay
        /// active.
        /// </summary>
        public void SetVisable(GameObject obj, bool isTrue)
        {
            GameObject image1 = GetChild("image", obj);
            GameObject image2 = GetChild("image (1)", obj);
            GameObject text = GetChild("nameText", obj);
            image1.GetComponent<Image>().color = new Color(1, 1, 1, isTrue ? 1 : 0);
            // SetAllDirty makes the Image rebuild with the new color on the next canvas update.
            image1.GetComponent<Image>().SetAllDirty();
            image2.GetComponent<Image>().color = new Color(1, 1, 1, isTrue ? 1 : 0);
            image2.GetComponent<Image>().SetAllDirty();
            text.GetComponent<Text>().color = new Color(1, 1, 1, isTrue ? 1 : 0);
        }

        /// <summary>
        /// Unlocks the canFocus gate used by the three getFocus handlers.
        /// </summary>
        public void SetFocus()
        {
            canFocus = true;
        }
        #endregion
    }
}
