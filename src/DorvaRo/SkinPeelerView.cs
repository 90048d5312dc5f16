/*
 * Builds the skin picker from the direct children of this view. Each child that has a "Btn"
 * BFButton becomes one entry, and its position in the list is the skin index. At Start the
 * "typeImage" marker is shown on the entry saved in SettingDataController. A click sends
 * "SkinPeeler" with that index and true, shows the clicked marker and hides every other one.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Horizon.Resource;
using DorvaRo;

namespace DorvaRo
{
	public class SkinPeelerView : BaseView
	{
        /// <summary>
        /// 场景背景
        /// </summary>
        [SerializeField]
        private MeshRenderer meshRenderer;
        private SkinManager skinManager;

	    [SerializeField]
	    private float blackTime = 0.2f;
        [SerializeField]
	    private bool isBlack = true;

	    List<string> nameList = new List<string>();

        List<BFButton> _contentItems = new List<BFButton>();

	    /// <summary>
	    /// 初始化
	    /// </summary>
	    void Start ()
	    {
            //得到皮肤
		    skinManager = App.SkinMgr;

            // Only children that have a "Btn" get an index, so a child without one shifts every
            // later index down by one.
            foreach (Transform t in transform)
            {
                BFButton btn = GetChildWight<BFButton>("Btn", t.gameObject);
                if (btn != null)
                {
                    _contentItems.Add(btn);
                }
            }

            for (int i = 0; i < _contentItems.Count; i++)
            {
                BFButton btn = _contentItems[i];

                // For example, if GetSkin returns 2, the third collected button gets its
                // "typeImage" marker turned on.
                if (i == Singleton<SettingDataController>.Instance.GetSkin())
                {
                    GameObject typeImage = GetChild("typeImage", (btn.transform.parent).gameObject);
                    typeImage.SetActive(true);
                }
                btn.onClick = () =>
                {
                    //通知更换场景 
                    int index = _contentItems.IndexOf(btn);

					// The second argument, true, asks SkinPeelerViewAction to save the choice
					// rather than only preview it.
					App.Notifier.SendNotification("SkinPeeler",index,true);

                    GameObject typeImage = GetChild("typeImage", (btn.transform.parent).gameObject);
                    typeImage.SetActive(true);

                    // Every other marker is switched off, so exactly one entry stays marked after
                    // a click.
                    for (int j = 0; j < _contentItems.Count; j++)
                    {
                        if (j != index)
                        {
                            GameObject otherType = GetChild("typeImage", (_contentItems[j].transform.parent).gameObject);
                            otherType.SetActive(false);
                        }
                    }
                };
            }
	    }

        public override void ViewBind()
        {
            base.ViewBind();
			RegisterAction(typeof(SkinPeelerViewAction).Name);
        }
    }
}
