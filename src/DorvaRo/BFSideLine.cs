/*
 * Builds a column-major grid of filter buttons from a template item and chains to further
 * BFSideLine panels in lines. The template itself becomes the button for nameList[0] and is added
 * last, so items[k] shows nameList[k+1] and the last item shows nameList[0]. With lines set,
 * focusing a button opens lines[0] with that entry's sub-list from dic and animates the lines'
 * fill. Without lines, clicking records the choice in _indexDic under currentIndex and sends a
 * list notification with a URL built from all choices. InitData must supply dic and url before
 * these callbacks run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using DG.Tweening.Plugins.Core.PathCore;
using UnityEngine;
using UnityEngine.UI;

namespace DorvaRo
{
    public class BFSideLine : BFSelectablePanel
    {
        public GameObject item;
        public int totalItemCount;
        public float sideSpace;
        public float duration;
        public Horizon.Action resetBackImageAction;
        public List<RectTransform> lines = new List<RectTransform>();
        [HideInInspector]
        public float targetWidth;
        [HideInInspector]
        public BFImage bfImage;

        private int _lineNumber;
        private GridLayoutGroup _gridLayoutGroup;
        private List<GameObject> _items = new List<GameObject>();
        /// <summary>
        /// Maps a filter column (currentIndex) to the chosen entry index in that column's list.
        /// Value v is shown by items[v-1], and value 0 by the last item.
        /// </summary>
        public Dictionary<int, int> _indexDic = new Dictionary<int, int>();
        private Dictionary<RightFilterData, List<RightFilterData>> dic;
        private string url = string.Empty;
        public bool isLeft;

        public void Awake()
        {
            if (_gridLayoutGroup == null)
            {
                _gridLayoutGroup = GetComponent<GridLayoutGroup>();
            }
            if (bfImage == null)
            {
                bfImage = GetComponent<BFImage>();
            }
        }

        public void Init( int index = -1, List<RightFilterData> nameList = null, int currentIndex = 0 )
        {
            Clear();
           
            if (_gridLayoutGroup == null)
            {
                _gridLayoutGroup = GetComponent<GridLayoutGroup>();
            }
            // The grid stays off except for one frame in DisableGridLayoutGroupCor, which lays out
            // the new children and then freezes their positions.
            _gridLayoutGroup.enabled = false;

            if (index != -1)
            {
                totalItemCount = index;
            }

            var currentPanel = GetComponent<RectTransform>();
            if (item != null)
            {
                //最后一行列数
                _lineNumber = totalItemCount / ( ( int ) currentPanel.sizeDelta.y / ( int ) ( _gridLayoutGroup.cellSize.y + _gridLayoutGroup.spacing.y ) )
                              + ( totalItemCount % ( ( int ) currentPanel.sizeDelta.y / ( int ) ( _gridLayoutGroup.cellSize.y + _gridLayoutGroup.spacing.y ) ) == 0 ? 0 : 1 );
                // For 3 columns, the width is 3 cell widths plus 2 gaps.
                targetWidth = _lineNumber * _gridLayoutGroup.cellSize.x + ( _lineNumber - 1 ) * _gridLayoutGroup.spacing.x;

                items.Clear();
                // One clone fewer than the total, because the template supplies the remaining
                // entry.
                for (var i = 0; i < totalItemCount - 1; i++)
                {
                    GameObject go = GameObject.Instantiate(item);
                    go.name = "item" + i;
                    go.GetComponent<RectTransform>().SetParent( currentPanel, false );
                    if (nameList != null)
                    {
                        go.GetComponentInChildren<Text>().text = nameList[i + 1].title;
                    }
                    
                    var btn = go.GetComponent<BFButton>();
                    // Declared inside the loop so that each closure captures its own value rather
                    // than the final one.
                    var indexParam = 0;
                    if (lines.Count > 0)
                    {
                        indexParam = i + 1;
                        // Focus opens the next line with this entry's sub-list and shows only this
                        // button's "select" mark.
                        btn.getFocus = () => { InitLines(nameList[indexParam], url, indexParam); btn.transform.FindChild("select").gameObject.SetActive(true); for (int j = 0; j < items.Count; j++) { if (items[j] != btn) { items[j].transform.FindChild("select").gameObject.SetActive(false); } } };
                        // Reassigned on every iteration with the same body: losing focus clears
                        // every mark while CenterCross has no current node.
                        lostFocus = () => { if (CenterCross.Instance.CurrentNode == null) { for (int j = 0; j < items.Count; j++) { items[j].transform.FindChild("select").gameObject.SetActive(false); } } };
                        
                    }
                    else
                    {
                        for (int j = 0; j < items.Count; j++)
                        {
                            items[j].transform.FindChild("select").GetComponent<BFImage>().fillAmount = 0;
                            (items[j] as BFButton).FreshFillImage();
                        }
                        indexParam = i + 1;
                        // Clears the mark of the previous choice in this column, stores the new
                        // one, and requests the filtered list. A stored 3 clears items[2], and a
                        // stored 0 clears the last item.
                        btn.onClick = () => { if (_indexDic.ContainsKey(currentIndex)) {
                        items[( _indexDic[currentIndex] - 1 >= 0 ? _indexDic[currentIndex] - 1 : items.Count - 1)].transform.FindChild("select").GetComponent<BFImage>().fillAmount = 0;
                    } _indexDic[currentIndex] = indexParam; Fresh(nameList[indexParam], nameList);
                            for (int j = 0; j < items.Count; j++)
                            {
                                if (btn.name.Equals(items[j].name))
                                {
                                    continue;
                                }
                                items[j].transform.FindChild("select").GetComponent<BFImage>().fillAmount = 0;
                                (items[j] as BFButton).FreshFillImage();
                            }
                        };
                    }
                    btn.parentPanel = this;
                    _items.Add(go);
                    items.Add(btn);
                }


                // The template object itself is reused as the button for nameList[0].
                BFButton templateBtn = item.GetComponent<BFButton>();
                if (nameList != null)
                {
                    templateBtn.GetComponentInChildren<Text>().text = nameList[0].title;
                }
                if (lines.Count > 0)
                {
                    templateBtn.getFocus = () => { InitLines(nameList[0], url); templateBtn.transform.FindChild("select").gameObject.SetActive(true); for (int j = 0; j < items.Count; j++) { if (items[j] != templateBtn) { items[j].transform.FindChild("select").gameObject.SetActive(false); } } };
                    
                }
                else
                {
                    for (int j = 0; j < items.Count; j++)
                    {
                        items[j].transform.FindChild("select").GetComponent<BFImage>().fillAmount = 0;
                        (items[j] as BFButton).FreshFillImage();
                    }
                    templateBtn.onClick = () => {
                        if (_indexDic.ContainsKey(currentIndex))
                        {
                            items[(_indexDic[currentIndex] - 1 >= 0 ? _indexDic[currentIndex] - 1 : items.Count - 1)].transform.FindChild("select").GetComponent<BFImage>().fillAmount = 0;
                        }
                        _indexDic[currentIndex] = 0; Fresh(nameList[0], nameList);
                        for (int j = 0; j < items.Count; j++)
                        {
                            if (templateBtn.name.Equals(items[j].name))
                            {
                                continue;
                            }
                            items[j].transform.FindChild("select").GetComponent<BFImage>().fillAmount = 0;
                            (items[j] as BFButton).FreshFillImage();
                        }
                    };
                }
                templateBtn.parentPanel = this;
                items.Add(templateBtn);


                currentPanel.sizeDelta = new Vector2(targetWidth, currentPanel.sizeDelta.y);
                // Deeper lines are emptied and hidden until a button focus opens them; each must
                // carry a BFSideLine.
                for (int i = 0; i < lines.Count; i++)
                {
                    var line = lines[i].GetComponent<BFSideLine>();
                    line.Clear();
                    line.gameObject.SetActive(false);
                }
            }
            
            // Coroutines cannot start on an inactive object, so layout runs only when the object
            // is active.
            if (gameObject.activeInHierarchy)
            {
                StartCoroutine(DisableGridLayoutGroupCor());
            }

            
            // After the template's mark is reset, the saved choice for this column gets its mark
            // filled again, so reopening keeps the selection visible.
            items[items.Count - 1].transform.FindChild("select").GetComponent<BFImage>().fillAmount = 0;
            (items[items.Count - 1] as BFButton).FreshFillImage();
            if (_indexDic.ContainsKey(currentIndex))
            {
                items[(_indexDic[currentIndex] - 1 >= 0 ? _indexDic[currentIndex] - 1 : items.Count - 1)].transform.FindChild("select").GetComponent<BFImage>().fillAmount = 1;
            }
        }

        private void Fresh(RightFilterData rightFilterData, List<RightFilterData> nameList = null)
        {
            // Keys follow the dictionary's enumeration order: pair.Key indexes keys, and
            // pair.Value indexes that key's list.
            List<RightFilterData> keys = new List<RightFilterData>(dic.Keys);
            string filters = string.Empty;
            foreach (var pair in _indexDic)
            {
                filters += "-" +  dic[ keys[pair.Key] ][pair.Value].keyname + dic[ keys[pair.Key]][pair.Value].id;
            }
            // Only the first two dot-separated parts of url are used. For "a.b", a first key "k"
            // with id 5 and one choice "c" with id 2, the result is "a-k5-c2.b".
            string listUrl = url.Split('.')[0] + "-" + keys[0].keyname + keys[0].id + filters + "." + url.Split('.')[1];
            App.Notifier.SendNotification("CallMainListDetailsViewProxyStart", listUrl, 11, -1);
        }

        /// <summary>
        /// Only lines[0] receives data; currentIndex is the focused entry's position in this panel
        /// and becomes the column key for the clicks on that line.
        /// </summary>
        private void InitLines(RightFilterData type, string url, int currentIndex = 0)
        {
            var line0 = lines[0].GetComponent<BFSideLine>();
            line0.gameObject.SetActive(true);
            line0.InitData(dic, url);
            line0.Init(dic[type].Count, dic[type], currentIndex);
            if (resetBackImageAction != null)
            {
                resetBackImageAction();
            }
            StartCoroutine(PLayAnimationCor());
        }

        public void OnDisable()
        {
            // The base call runs Deselect, then Clear destroys the clones.
            base.OnDisable();
            Clear();
        }

        IEnumerator DisableGridLayoutGroupCor()
        {
            _gridLayoutGroup.enabled = true;
            // Waits one frame so that the grid lays out before it is disabled again.
            yield return 0;
            _gridLayoutGroup.enabled = false;
        }

        /// <summary>
        /// Shows each line with an empty fill. After a frame, each line is placed beside the
        /// previous one, to the right when isLeft and to the left otherwise. After another frame,
        /// the fill animation starts. For x 100, width 180 and sideSpace 20, the line moves to 300.
        /// </summary>
        IEnumerator PLayAnimationCor()
        {
            for (int i = 0; i < lines.Count; i++)
            {
                lines[i].gameObject.SetActive(true);
                var image = lines[i].GetComponent<BFImage>();
                image.fillAmount = 0;
                image.SetAllDirty();
            }
            yield return 0;
            for (int i = 0; i < lines.Count; i++)
            {
                var currentRect = GetComponent<RectTransform>();
                var sideLine = lines[i].GetComponent<BFSideLine>();
                BFSideLine laseSideLine = null;
                if (i > 0)
                {
                   laseSideLine = lines[i-1].GetComponent<BFSideLine>();
                }
                var tWidth = i == 0 ? targetWidth : laseSideLine.targetWidth;
                var x = i == 0 ? currentRect.anchoredPosition.x : lines[i - 1].anchoredPosition.x;
                if (isLeft)
                {
                    lines[i].anchoredPosition = new Vector2(x + tWidth + sideLine.sideSpace, lines[i].anchoredPosition.y);
                }
                else
                {
                    lines[i].anchoredPosition = new Vector2(x - tWidth - sideLine.sideSpace, lines[i].anchoredPosition.y);
                }
            }

            yield return 0;
            DoAnimation(0);
        }

        /// <summary>
        /// Tweens fillAmount from its current value to 1 over duration, rebuilding the mesh on each
        /// step, then starts the next line; the chain stops after the last line.
        /// </summary>
        private void DoAnimation(int index)
        {
            var image = lines[index].GetComponent<BFImage>();
            DOTween.To(
                () => { return image.fillAmount; },
                (r) => { image.fillAmount = r; }, 1, duration).OnUpdate(() => { image.SetAllDirty(); }).OnComplete(() => { if (index >= lines.Count - 1)
                {
                    return;
                } DoAnimation(index + 1); });
        }

        public void Clear()
        {
            // Iterates backwards so that removal does not shift the remaining indices. Only clones
            // are destroyed; the template stays.
            for (int i = _items.Count - 1; i >= 0; i--)
            {
                GameObject.Destroy(_items[i]);
                _items.RemoveAt(i);
            }
            items.Clear();
            ResetData();
        }

        /// <summary>
        /// Must run before Init's callbacks fire, since Fresh and InitLines read dic and url.
        /// </summary>
        public void InitData(Dictionary<RightFilterData, List<RightFilterData>> dic, string url)
        {
            this.dic = dic;
            this.url = url;
        }

        public void ResetData()
        {
            // Clears the template's mark and fill, but only on panels that have lines.
            if(lines.Count > 0 && item != null && item.transform.FindChild("select") != null)
            {
                item.transform.FindChild("select").gameObject.SetActive(false);
                item.transform.FindChild("select").GetComponent<BFImage>().fillAmount = 0;
                item.GetComponent<BFButton>().FreshFillImage();
            }
        }
    }
}
