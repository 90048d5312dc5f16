/*
 * Builds a video quality menu under a PopView from a single template DefinitionItem. Init must run
 * first: it caches the template and its panel and registers both build callbacks on
 * PlayViewDataController. Each build destroys the previous clones, writes the default quality into
 * the template, and clones one item per other quality, stacked downward. It then marks locked 4k
 * entries and highlights the item that matches the player's CurQuality. ResetData tears the clones
 * down, and Refill repeats the last panorama build while slice video plays.
 */
using Services;
using System;
using System.Collections.Generic;
using System.Linq;
using Unitycoding;
using UnityEngine;
using UnityEngine.UI;

namespace DorvaRo
{
    public class DefinitionComponent : PopComponent
    {
        /// <summary>
        /// Vertical spacing in UI units between items, and the per-item step of the popup's end
        /// position.
        /// </summary>
        private const int height = 120;//每个清晰度ItemH

        [SerializeField]
        private VideoQuality definitionEnum;
        private List<DefinitionItem> _definitionList;
        private PlayViewDataController _playViewDataController;
        private DefinitionItem definitionItem;
        private Transform definitionPanel;
        /// <summary>
        /// Maps each list position to its quality label; filled top to bottom in each build and
        /// cleared at the start of the next.
        /// </summary>
        private Dictionary<int, string> dic = new Dictionary<int, string>();

        public void Init()
        {
            _definitionList = new List<DefinitionItem>();
            
            _playViewDataController = Singleton<PlayViewDataController>.Instance;
            // The template is the first DefinitionItem found under this object; it is never
            // destroyed here and is index 0 of every built list.
            definitionItem = transform.GetComponentInChildren<DefinitionItem>();
            definitionPanel = definitionItem.transform.parent;

            _playViewDataController.PanoramaDetailMoviePageVOCallBack = PanoramaCallBack;
            _playViewDataController.DetailLivePageVO = DetailLivePageVOCallBack;
            _videoPlayerManager = Singleton<PlayViewDataController>.Instance.VideoPlayerManager;
        }

        /// <summary>
        /// The last panorama page passed to PanoramaCallBack, kept so that Refill can rebuild from
        /// it.
        /// </summary>
        private PanoramaDetailMoviePageVO m_vo;
        private OLVideoPlayerManager _videoPlayerManager;
        /// <summary>
        /// Does nothing before the first panorama page arrives or while slice video is not playing;
        /// otherwise it rebuilds so the list follows the player's current slice qualities.
        /// </summary>
        public void Refill()
        {
            if (m_vo == null)
            {
                return;
            }
            if (_videoPlayerManager.IsPlaySliceVideo)
            {
                PanoramaCallBack(m_vo);
            }
        }

        public void PanoramaCallBack(PanoramaDetailMoviePageVO vo)
        {
            m_vo = vo;
            // Runs backwards and stops before index 0, destroying each clone and removing its
            // button from this BFButton's items while keeping the template; an empty list does
            // nothing.
            for (int i = _definitionList.Count - 1; i > 0; i--)
            {
                GetComponent<BFButton>().items.Remove(_definitionList[i].gameObject.GetComponent<BFButton>());
                DestroyImmediate(_definitionList[i].gameObject);
            }
            _definitionList.Clear();
            dic.Clear();

            _definitionList.Add(definitionItem);

            int defaultMin = -1;
            List<VideoQuality> qualities = new List<VideoQuality>();

            int[] sliceQualitys = _videoPlayerManager.GetSliceQualitys();
            // Slice playback takes its qualities from the player and leaves defaultMin at -1, so
            // the first slice quality becomes the template's entry.
            if (_videoPlayerManager.IsPlaySliceVideo && sliceQualitys != null) {
                List<VideoSliceQuality> videoSliceQuality = VideoDataUtils.ParseSliceQualitys(sliceQualitys);
                foreach (VideoSliceQuality slice in videoSliceQuality) {
                    qualities.Add(slice.mQuality);
                }
            } else {
                // defaultMin is an index into qualities, which skips entries without a play url.
                for (int i = 0; i < vo.data.video_attrs.Length; i++) {
                    if (!string.IsNullOrEmpty(vo.data.video_attrs[i].play_url)) {
                        qualities.Add(VideoDataUtils.GetQualityEnum(vo.data.video_attrs[i].definition_name));

                        // Example with no HD ability: attrs [A without play_url, B with
                        // definition_id "7", C with id "3"] give qualities [B, C]. B is passed
                        // over and C sets defaultMin to 1; with HD ability, B sets it to 0.
                        if (defaultMin < 0) {
                            if (!vo.data.video_attrs[i].definition_id.Equals("7") || PublicService.GetHDAbility()) {
                                defaultMin = qualities.Count - 1;
                            }
                        }
                    }
                }
            }
            // If every usable entry has definition_id "7" and HD ability is off, the first quality
            // still becomes the default.
            if (defaultMin < 0) {
                defaultMin = 0;
            }

            // Param takes the quality string without the flag and mTitle takes it with the flag;
            // Param is what later matches CurQuality and the "4k" check.
            _definitionList[0].Param = VideoDataUtils.GetQualityStr(qualities[defaultMin], false);
            _definitionList[0].mTitle = VideoDataUtils.GetQualityStr(qualities[defaultMin], true);
            _definitionList[0].GetComponentInChildren<Text>().text = _definitionList[0].mTitle;

            DefinitionItem newItem = null;
            int index = 0;
            for (int i = 0; i < qualities.Count; i++) {
                // The default's entry already lives in the template, so the loop skips it and
                // index counts only clones.
                if (defaultMin == i) {//如果是默认的-那后面session不用循环
                    continue;
                }
                newItem = Instantiate<DefinitionItem>(definitionItem);
                newItem.transform.SetParent(definitionPanel);
                // Clone k (counting from 0) is placed 120 × (k + 1) below the template; for
                // example, the second clone sits 240 lower.
                newItem.transform.localPosition = new Vector3(definitionItem.transform.localPosition.x, definitionItem.transform.localPosition.y - height * (index + 1), definitionItem.transform.localPosition.z);
                newItem.transform.localScale = Vector3.one;
                newItem.transform.localEulerAngles = Vector3.zero;
                _definitionList.Add(newItem);
                GetComponent<BFButton>().items.Add(newItem.GetComponent<BFButton>()); //generate list
                // Each clone in turn becomes the PopView's _lastButton, so it ends on the bottom
                // item; with no clones it keeps its earlier value.
                transform.GetComponent<PopView>()._lastButton = newItem.GetComponent<BFButton>();
                _definitionList[index + 1].Param = VideoDataUtils.GetQualityStr(qualities[i], false);
                _definitionList[index + 1].mTitle = VideoDataUtils.GetQualityStr(qualities[i], true);
                _definitionList[index + 1].GetComponentInChildren<Text>().text = _definitionList[index + 1].mTitle;

                index++;
            }
            //panel height
            definitionPanel.GetComponent<RectTransform>().sizeDelta = new Vector2(definitionPanel.GetComponent<RectTransform>().sizeDelta.x, height * (index + 1));
            // After this pair of assignments the panel's sizeDelta height is 0; the list height
            // reaches the parent PopView through _endPos, so three items give 360.
            definitionPanel.GetComponent<RectTransform>().sizeDelta = new Vector2(definitionPanel.GetComponent<RectTransform>().sizeDelta.x, 0);
            //parent height
            definitionPanel.parent.GetComponent<PopView>()._endPos = new Vector2(definitionPanel.parent.GetComponent<PopView>()._endPos.x, height * (index + 1));

            for (int i = 0; i < _definitionList.Count; i++)
            {
                dic[i] = _definitionList[i].Param; //获取清晰度列表正序
				_definitionList[i].transform.FindChild("LockImage").gameObject.SetActive(false);
				// The lock icon appears only on a "4k" entry while HD ability is off and the
				// controller's IsLock4K is set.
				if (dic[i].Equals("4k") && !PublicService.GetHDAbility() && _playViewDataController.IsLock4K)
				{
					_definitionList[i].transform.FindChild("LockImage").gameObject.SetActive(true);
				}
                _definitionList[i].GetComponent<BFButton>().fillImage.fillAmount = 0;
                SetItem(_definitionList[i], Color.white, true, i);
            }
            // The selected item is the one whose Param equals the player's CurQuality; without a
            // match, the template at index 0 is selected. Either way it is drawn in blue and made
            // unclickable.
            var item = _definitionList.FirstOrDefault(p => p.Param == _playViewDataController.VideoPlayerManager.CurQuality);
            if (item == null)
            {

                _definitionList[0].SelectItemButton();
                SetItem(_definitionList[0], new Color(70 / 255f, 128 / 255f, 203 / 255f), false, 0);
            }
            else
            {
                item.SelectItemButton();
                SetItem(item, new Color(70 / 255f, 128 / 255f, 203 / 255f), false, _definitionList.IndexOf(item));
            }
            // When no item matched, every iteration continues, so the fallback highlight on index
            // 0 survives; otherwise every other item is reset to white and clickable.
            for (int i = 0; i < _definitionList.Count; i++)
            {
                _definitionList[i].GetComponent<BFButton>().fillImage.fillAmount = 0;
                if (_definitionList[i] == item || item == null)
                {
                    continue;
                }
                SetItem(_definitionList[i], Color.white, true, i);
            }
            // IsClick is raised at the end of every build; ResetData lowers it.
            _playViewDataController.IsClick = true;
        }

        /// <summary>
        /// Writes the title coloured via ColorString, using mTitle or, when isLive is set, Param.
        /// It also tints the "Image" child white and sets whether the button can be clicked.
        /// </summary>
        private void SetItem(DefinitionItem item, Color color, bool isClicked, int index, bool isLive = false)
        {
            if(!isLive)
                item.GetComponentInChildren<Text>().text = item.mTitle.ColorString(color);
            else
                item.GetComponentInChildren<Text>().text = item.Param.ColorString(color);
            item.transform.FindChild("Image").GetComponent<Image>().color = Color.white;
            item.GetComponent<BFButton>().Clickable = isClicked;
        }

        /// <summary>
        /// The live counterpart of PanoramaCallBack: labels and Params come straight from
        /// definition_name, and defaultMin indexes video_attrs itself rather than a filtered list.
        /// </summary>
        public void DetailLivePageVOCallBack(DetailLivePageVO vo)
        {
            for (int i = _definitionList.Count - 1; i > 0; i--)
            {
                GetComponent<BFButton>().items.Remove(_definitionList[i].gameObject.GetComponent<BFButton>());
                DestroyImmediate(_definitionList[i].gameObject);
            }
            _definitionList.Clear();
            dic.Clear();

            _definitionList.Add(definitionItem);
            //new属性页下取数据赋值
            int defaultMin = 0;
            // defaultMin is the first entry with a play url, skipping definition_id "7" unless HD
            // ability is on; for example, [id "7", id "2"] without HD ability give 1. If none
            // qualifies, it stays 0 even when that entry has no play url.
            for (int i = 0; i < vo.data.video_attrs.Length; i++)
            {
                if (!string.IsNullOrEmpty(vo.data.video_attrs[i].play_url))
                {
					if (!vo.data.video_attrs[i].definition_id.Equals("7") || PublicService.GetHDAbility())
					{
						defaultMin = i;
						break;
					}
                }
            }
            _definitionList[0].Param = vo.data.video_attrs[defaultMin].definition_name;
            _definitionList[0].GetComponentInChildren<Text>().text = vo.data.video_attrs[defaultMin].definition_name;

            DefinitionItem newItem = null;
            int index = 0;
            for (int i = 0; i < vo.data.video_attrs.Length; i++)
            {
                // Clones follow video_attrs order, leaving out entries without a play url and the
                // default.
                if (string.IsNullOrEmpty(vo.data.video_attrs[i].play_url) || defaultMin == i)
                {//如果是默认的和为null的直播地址时不循环
                    continue;
                }
                newItem = Instantiate<DefinitionItem>(definitionItem);
                newItem.transform.parent = definitionPanel;
                newItem.transform.localPosition = new Vector3(definitionItem.transform.localPosition.x, definitionItem.transform.localPosition.y - height * (index + 1), definitionItem.transform.localPosition.z);
                newItem.transform.localScale = Vector3.one;
                newItem.transform.localEulerAngles = Vector3.zero;
                _definitionList.Add(newItem);
                GetComponent<BFButton>().items.Add(newItem.GetComponent<BFButton>()); //generate list
                transform.GetComponent<PopView>()._lastButton = newItem.GetComponent<BFButton>();
                _definitionList[index + 1].Param = vo.data.video_attrs[i].definition_name;
                _definitionList[index + 1].GetComponentInChildren<Text>().text = vo.data.video_attrs[i].definition_name;

                index++;
            }
            //panel height
            definitionPanel.GetComponent<RectTransform>().sizeDelta = new Vector2(definitionPanel.GetComponent<RectTransform>().sizeDelta.x, height * (index + 1));
            definitionPanel.GetComponent<RectTransform>().sizeDelta = new Vector2(definitionPanel.GetComponent<RectTransform>().sizeDelta.x, 0);
            //parent height
            definitionPanel.parent.GetComponent<PopView>()._endPos = new Vector2(definitionPanel.parent.GetComponent<PopView>()._endPos.x, height * (index + 1));

            for (int i = 0; i < _definitionList.Count; i++)
            {
                // Here dic takes each item's displayed label rather than its Param.
                dic[i] = _definitionList[i].GetComponentInChildren<Text>().text;//获取清晰度列表正序
                _definitionList[i].transform.FindChild("LockImage").gameObject.SetActive(false);
                if (dic[i].Equals("4k") && !PublicService.GetHDAbility() && _playViewDataController.IsLock4K)
                {
                    _definitionList[i].transform.FindChild("LockImage").gameObject.SetActive(true);
                }
                _definitionList[i].GetComponent<BFButton>().fillImage.fillAmount = 0;
                SetItem(_definitionList[i], Color.white, true, i);
            }
            var item = _definitionList.FirstOrDefault(p => p.Param == _playViewDataController.VideoPlayerManager.CurQuality);
            if (item == null)
            {
               
                _definitionList[0].SelectItemButtonByLive();
                SetItem(_definitionList[0], new Color(70 / 255f, 128 / 255f, 203 / 255f), false, 0);
            }
            else
            {
                item.SelectItemButtonByLive();
                SetItem(item, new Color(70 / 255f, 128 / 255f, 203 / 255f), false, _definitionList.IndexOf(item));
            }
            for (int i = 0; i < _definitionList.Count; i++)
            {
                _definitionList[i].GetComponent<BFButton>().fillImage.fillAmount = 0;
                if (_definitionList[i] == item || item == null)
                {
                    continue;
                }
                SetItem(_definitionList[i], Color.white, true, i);
            }
            _playViewDataController.IsClick = true;
        }

        /// <summary>
        /// Leaves the list empty, without even the template; the next build's destroy loop then has
        /// nothing to remove and re-adds the template.
        /// </summary>
        public void ResetData()
        {
            _playViewDataController.IsClick = false;
            for (int i = _definitionList.Count - 1; i > 0; i--)
            {
                GetComponent<BFButton>().items.Remove(_definitionList[i].gameObject.GetComponent<BFButton>());
                DestroyImmediate(_definitionList[i].gameObject);
            }
            _definitionList.Clear();
        }
    }
}
