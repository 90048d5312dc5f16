/*
 * Shows a carousel of banner images that slides a new one into view every interval seconds.
 * CreateBannar loads each picture through a private BaseView helper, into the template rawImage or
 * into clones it creates and reuses. It collapses unused slots to zero size and starts RunCor when
 * there are at least two banners. RunCor moves the current and next images right together until
 * the next one passes x 0. It then advances both indices with wrap-around and reports the new
 * index through OnSwitch. A click on any banner sends the data at the current index to Onclick.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System;

namespace DorvaRo
{
    public class UIBannar : MonoBehaviour
    {
        public class BannarData
        {
            public string picUrl;
            public object eventObj;
        }

        public BFRawImage rawImage;

        private int _currentRawImageIndex = 0;

        public float interval;
        public float itemMoveDuration;

        /// <summary>
        /// Template position and size, captured once in Start; every slot is reset from them.
        /// </summary>
        private Vector2 _rawIamgeInitPos = Vector2.zero;
        /// <summary>
        /// Left offset where each incoming banner starts its slide.
        /// </summary>
        private float _nextX = 0;
        private List<RectTransform> _rawImageList = new List<RectTransform>();
        private int _nextRawImageIndex = 1;
        private int _maxRawImageCount = 1;
        private Vector2 _scale = new Vector2(0, 0);

        public Action<BannarData> Onclick;
        public Action<int> OnSwitch;

        private Coroutine loopCoroutine;
        private UtilsView m_utilsView;

        private BannarData[] m_data;
        private bool _isStart = false;
        /// <summary>
        /// Makes RunCor slide at once after CreateBannar instead of waiting one interval first.
        /// </summary>
        private bool _firstRun = false;

        /// <summary>
        /// Guarded so CreateBannar can call it before Unity does; any later call returns early.
        /// </summary>
        public void Start()
        {
            if (_isStart) {
                return;
            }

            if (m_utilsView == null) {
                m_utilsView = gameObject.AddComponent<UtilsView>();
            }
            _isStart = true;
            RectTransform rect = rawImage.GetComponent<RectTransform>();
            _rawIamgeInitPos = rect.anchoredPosition;
            _scale = rect.sizeDelta;
        }

        /// <summary>
        /// Indices restart at the first banner, but positions and sizes keep their last values.
        /// The slide loop that OnDisable stopped starts again.
        /// </summary>
        public void OnEnable()
        {
            _currentRawImageIndex = 0;
            _nextRawImageIndex = 1;
            // A single banner has nothing to slide to.
            if (_maxRawImageCount > 1) {
                loopCoroutine = StartCoroutine(RunCor());
            }
        }

        public void OnDisable()
        {
            if(loopCoroutine != null) {
                StopCoroutine(loopCoroutine);
            }
        }

        private void OnBannarClick()
        {
            int index = _currentRawImageIndex;
            // The bounds check covers clicks that arrive before any data is set.
            if (Onclick != null && m_data != null && index > -1 && index < m_data.Length) {
                Onclick(m_data[index]);
            }
        }

        private IEnumerator MaskSetCor()
        {
            yield return 0;
            if (!SettingController.isMaskOpen) {
                Mask mask = gameObject.GetComponent<Mask>();
                mask.enabled = false;
            }
        }

        public void CreateBannar(BannarData[] bannars)
        {
            m_data = bannars;

            // Start must have run so that _scale, _rawIamgeInitPos and m_utilsView are set.
            Start();
            // Stops a running slide so it cannot index slots that are being rebuilt.
            if (loopCoroutine != null) {
                StopCoroutine(loopCoroutine);
            }

            _currentRawImageIndex = 0;
            _nextRawImageIndex = 1;

            RectTransform firstRect = rawImage.GetComponent<RectTransform>();

            for (int i = 0; i < bannars.Length; i++) {
                // The template becomes slot 0 only when the list is empty, which is the first call
                // or the first call after Clear. Later calls take the else branch for index 0 too,
                // reuse the list's first entry and give it full size.
                if (i == 0 && _rawImageList.Count == 0) {
                    m_utilsView.AddTexture(rawImage.gameObject, bannars[i].picUrl, null, false, false, true);
                    _rawImageList.Add(firstRect);

                    BFButton button = rawImage.gameObject.GetComponent<BFButton>();
                    if (button != null) {
                        button.onClick = OnBannarClick;
                    }
                }
                else {
                    RectTransform rect = null;
                    if (i < _rawImageList.Count) {
                        rect = _rawImageList[i];
                        if (!rect.gameObject.activeInHierarchy) {
                            rect.gameObject.SetActive(true);
                        }
                    }
                    else {
                        BFRawImage rawImageItem = Instantiate(rawImage);
                        rect = rawImageItem.GetComponent<RectTransform>();
                        _rawImageList.Add(rect);

                        BFButton button = rawImageItem.gameObject.GetComponent<BFButton>();
                        if (button != null) {
                            button.onClick = OnBannarClick;
                        }
                    }

                    rect.name = "Bannar" + i;
                    rect.SetParent(rawImage.transform.parent, false);
                    // Gives the same value on each pass: one width plus 20 to the left of 0. For
                    // example, a width of 600 gives -620.
                    _nextX = _scale.x * -1 - 20;
                    rect.SetAsFirstSibling();

                    // Only the first banner is visible; the others stay at zero size until RunCor
                    // brings them in.
                    if (i != 0) {
                        rect.sizeDelta = new Vector2(0, 0);
                    }
                    else {
                        rect.sizeDelta = _scale;
                    }

                    rect.anchoredPosition = _rawIamgeInitPos;

                    m_utilsView.AddTexture(rect.gameObject, bannars[i].picUrl, null, false, false, true);
                }
            }

            _maxRawImageCount = bannars.Length;
            // Slots left over from a longer earlier list are shrunk to zero rather than destroyed.
            for (int i = bannars.Length; i < _rawImageList.Count; i++) {
                _rawImageList[i].sizeDelta = new Vector2(0, 0);
            }

            _firstRun = true;

            // Coroutines need an active object; when it is inactive, OnEnable starts the loop
            // later.
            if (gameObject.activeInHierarchy && _maxRawImageCount > 1) {
                loopCoroutine = StartCoroutine(RunCor());
            }
        }

        /// <summary>
        /// Destroys the clones but keeps the template, which is still needed as the first slot.
        /// The slide loop stops, as it has no banners left to show.
        /// </summary>
        public void Clear()
        {
            if (loopCoroutine != null) {
                StopCoroutine(loopCoroutine);
            }
            _maxRawImageCount = 1;
            for (int i = 0; i < _rawImageList.Count; i++) {
                if (_rawImageList[i].gameObject != rawImage.gameObject) {
                    Destroy(_rawImageList[i].gameObject);
                }
            }

            // The template leaves the list too, so the next CreateBannar takes the first-slot
            // branch again.
            _rawImageList.Clear();
        }

        public IEnumerator RunCor()
        {
            while (true) {
                if (_firstRun) {
                    _firstRun = false;
                }
                else {
                    yield return new WaitForSeconds(interval);
                }

                float time = 0;

                // The mask is on only during the slide, clipping images outside the frame.
                Mask mask = gameObject.GetComponent<Mask>();
                mask.enabled = true;

                if (!_rawImageList[_nextRawImageIndex].gameObject.activeInHierarchy) {
                    _rawImageList[_nextRawImageIndex].gameObject.SetActive(true);
                }

                // The incoming slot gets full size and is placed at _nextX.
                _rawImageList[_nextRawImageIndex].sizeDelta = _scale;
                _rawImageList[_nextRawImageIndex].anchoredPosition = new Vector2(_nextX, _rawImageList[_nextRawImageIndex].anchoredPosition.y);

                while (true) {
                    _rawImageList[_nextRawImageIndex].SetSiblingIndex(_rawImageList[_currentRawImageIndex].GetSiblingIndex());

                    time += Time.deltaTime;
                    yield return 0;

                    // Covers |_nextX| in itemMoveDuration seconds. For example, -620 over 0.5 s
                    // moves 1240 units per second.
                    float moveStep = Time.deltaTime / itemMoveDuration * Mathf.Abs(_nextX);

                    _rawImageList[_currentRawImageIndex].anchoredPosition += new Vector2(moveStep, 0);
                    _rawImageList[_nextRawImageIndex].anchoredPosition += new Vector2(moveStep, 0);

                    // Once the incoming image passes 0, both images snap to x 0 and the outgoing
                    // one collapses to zero size, leaving only the new one visible.
                    if (_rawImageList[_nextRawImageIndex].anchoredPosition.x > 0) {
                        _rawImageList[_currentRawImageIndex].anchoredPosition = new Vector2(0, _rawImageList[_currentRawImageIndex].anchoredPosition.y);
                        _rawImageList[_nextRawImageIndex].anchoredPosition = new Vector2(0, _rawImageList[_nextRawImageIndex].anchoredPosition.y);
                        _rawImageList[_currentRawImageIndex].sizeDelta = new Vector2(0, 0);

                        break;
                    }
                }
                mask.enabled = false;

                // Advances with wrap-around: with 3 banners, current goes 0, 1, 2, 0 and next goes
                // 1, 2, 0, 1.
                _currentRawImageIndex += 1;
                if (_currentRawImageIndex == _maxRawImageCount) {
                    _currentRawImageIndex = 0;
                }

                if (_currentRawImageIndex < _maxRawImageCount - 1) {
                    _nextRawImageIndex = _currentRawImageIndex + 1;
                }
                else {
                    _nextRawImageIndex = 0;
                }

                if(_currentRawImageIndex == 0 && _nextRawImageIndex == 0) {
                    _nextRawImageIndex = -1;
                }

                // Receives the index now showing, which is the same index OnBannarClick reports.
                if(OnSwitch != null) {
                    OnSwitch(_currentRawImageIndex);
                }
            }
        }

        /// <summary>
        /// Gives this object a BaseView component whose AddTexture loads the banner pictures.
        /// </summary>
        private class UtilsView : BaseView
        {

        }
    }
}
