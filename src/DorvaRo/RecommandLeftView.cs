/*
 * Shows the left recommendation column, filling child BFButtons from CommonNavLeftData entries and
 * wiring each to a click that depends on the entry's type and subtype. Start collects the buttons
 * and background panel once, disables every button's image, icon and text, and looks up the
 * SideViewAnimation used by SetItemContent and OnCloseAnimStart. SetItemContent hides all buttons,
 * then for each entry chooses a downloaded icon or a configured image, sets the label and click
 * handler, and activates only the first four buttons itself while passing the entry count to the
 * animation. OnDisable disables the child graphics again so a later fill starts blank.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DorvaRo
{
    public class RecommandLeftView : BaseView
    {
        public RectTransform back;
        private SideViewAnimation _sideViewAnimation;
        private BFSelectablePanel _bfPanel;
        private List<BFButton> _contentItems = new List<BFButton>();

        private bool _isStart;

        private int _itemCount;// 显示内容个数
        public override void ViewBind()
        {
            base.ViewBind();
            RegisterAction(typeof(RecommandLeftViewAction).Name);
        }

        public override void OnCloseAnimStart()
        {
            base.OnCloseAnimStart();
            // _sideViewAnimation is assigned in Start, so this expects Start to have run before
            // the view closes.
            _sideViewAnimation.SetDisable();
        }

        void Start()
        {
            if (_isStart)
            {
                return;
            }
            _isStart = true;

            // i counts every child, not only buttons, starting at 1; buttons from the ninth child
            // on are deactivated.
            int i = 1;
            foreach (Transform t in transform)
            {
                BFButton btn = t.GetComponent<BFButton>();
                if (btn != null)
                {
                    _contentItems.Add(btn);
                    SetLeftItemActiveState(false, btn.gameObject);

                    if (i > 8)
                    {
                        btn.gameObject.SetActive(false);
                    }
                }

                if (t.name == "background")
                {
                    _bfPanel = t.GetComponent<BFSelectablePanel>();
                    if (null == _bfPanel)
                    {
                    }
                }
                i += 1;
            }
            _sideViewAnimation = GetComponent<SideViewAnimation>();
        }

        /// <summary>
        /// Expects RawImage, icon and Text children on obj; only the components' enabled flags
        /// change, the GameObjects stay active.
        /// </summary>
        public void SetLeftItemActiveState(bool isActive,GameObject obj)
        {
            RawImage img=GetChildWight<RawImage>("RawImage",obj);
            img.enabled = isActive;
            Image icon=GetChildWight<Image>("icon",obj);
            icon.enabled = isActive;
            Text text = GetChildWight<Text>("Text",obj);
            text.enabled = isActive;
        }

        public void OnDisable()
        {
            for (int i = 0; i < _contentItems.Count; i++)
            {
                    SetLeftItemActiveState(false,_contentItems[i].gameObject);
            }
        }

        public void SetItemContent(CommonNavLeftData[] datas)
        {
            // Calling Start here lets a fill arrive before Unity has run Start.
            Start();
            for (int i = 0; i < _contentItems.Count; i++)
            {
                _contentItems[i].gameObject.SetActive(false);
            }
            // A null array leaves every button hidden.
            if (datas == null)
            {
                return;
            }

            _itemCount = datas.Length;
            // The entry count is given to the animation before the buttons are filled.
            _sideViewAnimation.SetAvalableItemCount(_itemCount);
            for (int i = 0; i < _itemCount; i++)
            {
                CommonNavLeftData itemData = datas[i];
                BFButton btn=_contentItems[i];
                SetLeftItemActiveState(true,_contentItems[i].gameObject);

                GameObject imageObj=GetChild("icon", btn.gameObject);
                BFImageConfig imageConfig=imageObj.GetComponent<BFImageConfig>();

                GameObject rawobj=GetChild("RawImage", btn.gameObject);

                // A non-empty icon url wins: the sprite image is hidden and the raw image stays
                // disabled until the texture callback enables it, so it shows only once loaded.
                if (!string.IsNullOrEmpty(itemData.icon))
                {
                    imageObj.SetActive(false);
                    BFRawImage bfRawImage = rawobj.GetComponent<BFRawImage>();
                    bfRawImage.enabled = false;
                    if (!rawobj.activeSelf)
                    {
                        rawobj.SetActive(true);
                    }
                    AddTexture("RawImage",btn.gameObject,itemData.icon,(Texture tex)=>{bfRawImage.enabled=true;});
                }
                else
                {
                    // Without an icon, the sprite name comes from bg, or "necessary" when bg is
                    // empty.
                    if (string.IsNullOrEmpty(itemData.bg))
                    {
                        imageConfig.imageName = "necessary";
                    }
                    else
                    {
                        imageConfig.imageName = itemData.bg;
                    }
                    if (rawobj.activeSelf)
                    {
                        rawobj.SetActive(false);
                    }
                    imageObj.SetActive(true);
                }

                // Only the first four buttons are activated here; later ones stay inactive after
                // the reset above.
                if (i < 4)
                {
                    btn.gameObject.SetActive(true);
                }
                btn.Data = itemData;
                // type, and for ClientContent also subtype, must parse as ints; types not listed
                // below get no click handler here.
                int type = int.Parse(itemData.type);
                // 8一级目录进入二级目录，10二级->二级，11二级-》三级列表：type_nav_id加进度 , 9 type_home是三级目录update或category。-1 是type_web
                if (type == (int)GlobalContentype.Topic)
                {
                    SetBtnClickMethod(btn.gameObject,"DetailViewCenterProcess",itemData);
                }
                else if (type == (int)GlobalContentype.ClientContent)
                {
                    if(int.Parse(itemData.subtype)==(int)GlobalContentSubtype.OpenGame)
                    {
                        // An OpenGame entry gets a StartApp click only when its package name is
                        // non-empty and that package is installed; otherwise no handler is set
                        // here.
                        if(!string.IsNullOrEmpty(itemData.url.contents)&&Services.GameService.GetApplicationInstalledByPackageName(itemData.url.contents))
                        {
                            SetBtnClickMethod(btn.gameObject,()=>App.Notifier.SendNotification("StartApp", itemData.url.contents));
                        }
                    }
                    //个人中心点击
                    else if(int.Parse(itemData.subtype)==(int)GlobalContentSubtype.History)
                    {
                        SetBtnClickMethod(btn.gameObject, ()=>App.Notifier.SendNotification("OpenUserInformationView"));

                    }
                }
                else if (type == (int)GlobalContentype.Category||type==(int)GlobalContentype.CollumnNav)
                {
                    SetBtnClickMethod(btn.gameObject,"OpenListView",itemData);
                }
                else if (type == (int)GlobalContentype.Channel)
                {
                    SetBtnClickMethod(btn.gameObject,"OpenHomeVideoView",itemData);
                }

                SetLabel(_contentItems[i].gameObject, "Text", itemData.title);
            }
            for (int i = datas.Length; i < _contentItems.Count; i++)
            {
                _contentItems[i].gameObject.SetActive(false);
            }
        }
    }
}
