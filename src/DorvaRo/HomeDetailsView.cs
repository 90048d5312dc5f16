/*
 * Fills a home detail panel with tiles built from a list of item records. Start gathers, once, the
 * button children under a banner root and a normal root, and finds a separate "more" button.
 * SetItemsContent calls Start first, so it works even before Unity has called Start. It picks one
 * layout from the first record and binds each record to the tile at the same index, routing clicks
 * by type and sending banners to the shared bannar component. It then hides tiles past a
 * per-layout limit and shows the "more" button only when a record of type -1 was seen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DorvaRo
{
    public class HomeDetailsView : BaseView
    {
        #region Internal implementation
        private BFButton _moreBtn;
        private Transform _normalRootTrans;
        private Transform _bannerRootTrans;
        /// <summary>
        /// Guards Start so the child scan runs once, whether Unity calls it or SetItemsContent
        /// does.
        /// </summary>
        private bool _isStart = false;
        /// <summary>
        /// Both lists are filled once by Start in child order, and record index i is shown on the
        /// tile at index i of the chosen list.
        /// </summary>
        private List<BFButton> _bannerContentItems = new List<BFButton>();
        private List<BFButton> _normalContentItems = new List<BFButton>();
        public BFRawImage rawImage;
        /// <summary>
        /// Receives banner records through CreateBannar together with the record's index.
        /// </summary>
        public BFBannar bannar;
        #endregion

        public HomeDetailsView()
        {
        }

        #region UGUI system
        /// <summary>
        /// Binds the view and registers HomeDetailsViewAction by its type name, which links that
        /// notification handler to this view.
        /// </summary>
        public override void ViewBind()
        {
            base.ViewBind();
            //view action apply;
            RegisterAction(typeof(HomeDetailsViewAction).Name);
        }

        public void Start()
        {

            // The flag is set before the scan, so a second call returns at once.
            if (_isStart) return;
            _isStart = true;

            // A second guard: if the banner list already holds items, the scan is skipped so no
            // tile is added twice.
            if (_bannerContentItems.Count != 0) return;
            // The "more" button is searched by exact name anywhere under this object, and it is
            // kept apart from both tile lists.
            _moreBtn = Horizon.Util.GetObjectExactMatch(this.gameObject, "MoreContentItem").GetComponent<BFButton>();
            _bannerRootTrans = transform.FindChild("BannerRoot");
            // Only direct children that carry a BFButton become tiles, and their titles start
            // blank until data arrives.
            foreach (Transform child in _bannerRootTrans)
            {
                var item = child.GetComponent<BFButton>();
                if (item != null)
                {
                    _bannerContentItems.Add(item);
                    this.SetLabel(item.gameObject, "TitleText", string.Empty);
                }
            }

            _normalRootTrans = transform.FindChild("NormalRoot");
            foreach (Transform child in _normalRootTrans)
            {
                var item = child.GetComponent<BFButton>();
                if (item != null)
                {
                    _normalContentItems.Add(item);
                    this.SetLabel(item.gameObject, "TitleText", string.Empty);
                }
            }
        }

        #endregion

        #region Event handling
        public void SetItemsContent(CommonListItemVO[] vos)
        {
            // Start must run first, because the layout choice below indexes the two tile lists and
            // toggles the two roots.
            Start();

            // This runs before the null check, so a null list still triggers it.
            ClearTextureMemeory();

            if (vos == null)
            {
                Debug.LogError("vos is null !");
                return;
            }
            bool ishasMore = false;//是否有查看更多按钮
            bool isLargeTile = true;//是否以最大的瓷砖item显示

            // The large layout is used unless the first record has no banner (null or empty) and
            // its layout_type is not "2-2". For example, a first record with an empty banner and
            // layout "1-1" gives normal tiles, while the same record with "2-2" keeps large tiles.
            // An empty array keeps the large layout.
            if (vos.Length > 0)
            {
                if (vos[0].banner == null || (vos[0].banner != null && vos[0].banner.Length==0))
                {
                    //如果首项没有banner,并且首项的layout_type不为2-2时，该列表使用普通的瓷砖item
                    if (vos[0].layout_type != "2-2")
                    {
                        isLargeTile = false;
                    }
                }
            }

            List<BFButton> contentItems = null;
            // Only the root of the chosen layout stays active.
            if (isLargeTile)
            {
                //使用banner
                contentItems = _bannerContentItems;
                _normalRootTrans.gameObject.SetActive(false);
                _bannerRootTrans.gameObject.SetActive(true);
            }
            else
            {
                //使用 瓷砖item
                contentItems = _normalContentItems;
                _bannerRootTrans.gameObject.SetActive(false);
                _normalRootTrans.gameObject.SetActive(true);
            }

            for (int i = 0; i < vos.Length; i++)
            {
                BFButton item = null;
                // Type is parsed from a string on every check, and int.Parse throws on non-numeric
                // text. Type -1 marks the "more" entry, which always uses _moreBtn whatever its
                // index.
                if (int.Parse(vos[i].type) == -1)
                {
                    ishasMore = true;
                    item = _moreBtn;
                }
                else
                {
                    // A record past the end of the chosen list is logged and skipped by continue,
                    // so it gets no tile.
                    if (i >= contentItems.Count)
                    {
                        Debug.LogError("vos.length = " + vos.Length + " is more than _contentItems.Count = " + contentItems.Count);
                        if (int.Parse(vos[i].type) != -1) continue;
                    }
                    else
                    {
                        item = contentItems[i];
                    }
                }

                // A tile hidden by an earlier call is turned back on before it is filled.
                if (!item.gameObject.activeInHierarchy)
                {
                    item.gameObject.SetActive(true);
                }

                // Sent with the tile's object and its record before any click route is set.
                App.Notifier.SendNotification("CheckButtonFunction", item.gameObject, vos[i]);

                //按钮的点击事件 ，1、播放广告直接播放 2、按网页点击的点击事件,3、Request请求点击后的点击事件。

                if (int.Parse(vos[i].type) == (int)HomeItemType.ME_CENTER ||
                    int.Parse(vos[i].type) == (int)HomeItemType.PLAY_AD ||
                    int.Parse(vos[i].type) == (int)HomeItemType.LATEST_AD)
                {
                    // These three types wire both the tile's DetailBtn child and the tile itself
                    // to ListViewCenterProcess.
                    SetBtnClickMethod("DetailBtn", item.gameObject, "ListViewCenterProcess", vos[i]);
                    //- 用户中心  - 播放广告 （页面跳转）- 最新视频
                    SetBtnClickMethod(item.gameObject, "ListViewCenterProcess", vos[i]);
                }
                else if (int.Parse(vos[i].type) != -1)
                {
                    // Every other type except -1 routes both the tile and its DetailBtn child to
                    // DetailViewCenterProcess.
                    SetBtnClickMethod(item.gameObject, "DetailViewCenterProcess", vos[i]);
                    SetBtnClickMethod("DetailBtn", item.gameObject, "DetailViewCenterProcess", vos[i]);
                }
                else
                {
                    //更多按钮
                    SetBtnClickMethod(item.gameObject, "ListViewCenterProcess", vos[i]);
                }

                // A record with its own banner array hands that array to bannar with index i. In
                // the large layout, a first record without a banner is wrapped in a one-element
                // array so it still shows as a banner. All other records fill the tile's title and
                // image, but only when the tile has a ContentItem component.
                if (vos[i].banner != null && vos[i].banner.Length != 0)
                {
                    bannar.CreateBannar(vos[i].banner, i);
                }else
                {
                    if(i==0 && isLargeTile)
                    {
                        bannar.CreateBannar(new CommonListItemVO[] { vos[i] }, i);
                    }else
                    {
                        if(item.GetComponent<ContentItem>() != null)
                        {
                            // Any of the three listed titles is blanked in the record itself, so
                            // the caller's array also ends up with an empty title.
                            if (vos[i].title == "游戏下载榜" || vos[i].title == "新游榜" || vos[i].title == "畅销软件榜")
                            {
                                vos[i].title = string.Empty;
                            }

                            this.SetLabel(item.gameObject, "TitleText", vos[i].title, 8);
                            var imageChild = this.GetChild("ShowImage", item.gameObject);
                            // The picture at pic_url is loaded only when the tile has a ShowImage
                            // child.
                            if (imageChild)
                            {
                                AddTexture("ShowImage", item.gameObject, vos[i].pic_url, null, false, false, true);
                            }
                        }
                    }
                }
            }

            // Visible tile limits: large layout 6, or 5 when "more" takes a slot; normal layout 9,
            // less the "more" item. For example, 7 large items with "more" give index 5.
            int lastIndex = vos.Length;
            if (isLargeTile)
            {
                if (ishasMore)
                    lastIndex = Mathf.Clamp(vos.Length - 1, 0, 5);
                else
                    lastIndex = Mathf.Clamp(vos.Length, 0, 6);
            }
            else
            {
                if (ishasMore)
                    lastIndex = Mathf.Clamp(vos.Length - 1, 0, 9);
                else
                    lastIndex = Mathf.Clamp(vos.Length, 0, 9);
            }
            // Tiles from lastIndex to the end of the list are hidden, except _moreBtn. For
            // example, 3 records without "more" in the normal layout give lastIndex 3, so tiles 3
            // onward are hidden. An empty list gives 0 and hides them all.
            for (int i = lastIndex; i < contentItems.Count; i++)
            {
                if(contentItems[i].gameObject.activeInHierarchy && contentItems[i] != _moreBtn)
                {
                    contentItems[i].gameObject.SetActive(false);
                }
            }

            // The "more" button is shown only when a type -1 record appeared, and it is hidden
            // otherwise.
            if (ishasMore)
            {
                _moreBtn.gameObject.SetActive(true);
            }
            else
            {
                _moreBtn.gameObject.SetActive(false);
            }
        }
        #endregion
    }
}
