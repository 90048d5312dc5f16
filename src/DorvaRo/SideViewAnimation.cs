/*
 * Animates a side panel that expands when its background raycast panel gains focus and collapses
 * when it loses focus. Show and Hide tween the transform's scale with DOTween, set the raycast
 * rect's width, and change the Image fillAmount. When SettingController.isMaskOpen is set, the
 * fill is stepped each frame in a coroutine with the Mask enabled; otherwise it is set at once.
 * SetAvalableItemCount must run after OnEnable and before Show, because it picks the target fill
 * and raycast width. It also decides how many entries of items1 (from the fifth available item),
 * items2 (from the ninth) and items3 become visible and clickable.
 */
using Horizon;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine;

namespace DorvaRo
{
    public class SideViewAnimation : MonoBehaviour
    {
        /// <summary>
        /// Collapsed and expanded uniform scales; Show and Hide tween between them and derive their
        /// durations from the remaining distance.
        /// </summary>
        public float startSize;
        public float endSize;
        public float sizeDuration;
        public float startFillAmount;
        public float endFillAmount;
        public float fillAmountDuration;
        public float itemColorDuration;
        /// <summary>
        /// Fill levels that trigger the fade-in of items1, then items2, while ShowFillAmountCor
        /// grows the fill. They only fire if they lie below _endFillAmount.
        /// </summary>
        public float precent1;
        public float precent2;

        public BFImage backgroundRaycast;
        public BFImage bg;

        public List<BFImage> items1 = new List<BFImage>();
        public List<BFImage> items2 = new List<BFImage>();
        public List<BFButton> items = new List<BFButton>();

        /// <summary>
        /// Images of the buttons in items, collected once in OnEnable.
        /// </summary>
        private List<BFImage> items3 = new List<BFImage>();

        public bool isLeft = false;

        public RectTransform flap;


        private Image _image;
        private CurvedUI.CurvedUIVertexEffect _curvedUIVertexEffect;
        private Tweener _showScaleTweener;
        private Tweener _hideScaleTweener;

        /// <summary>
        /// Set by ShowFillAmountCor and cleared by HideFileAmountCor. Each loop checks it every
        /// frame, so starting one coroutine ends the other at its next step.
        /// </summary>
        private bool _isShowing = false;
        /// <summary>
        /// Make each item group's fade-in start only once per show.
        /// </summary>
        private bool _action1Finish = false;
        private bool _action2Finish = false;

        private RectTransform _rectRaycast;
        private RectTransform _rectBG;

        private BFSelectablePanel _raycastBFSelectable;

        /// <summary>
        /// Stays 0 until the first OnEnable records the raycast rect's authored width here.
        /// </summary>
        private float _maxWidth = 0;
        /// <summary>
        /// Width the raycast rect takes in Show. SetAvalableItemCount sets it to the background
        /// width, the midpoint, or _maxWidth.
        /// </summary>
        private float _rectRaycastWidth = 0;

        public Action moveFinishCallback;

        private BFImage _flapImage;

        private int _avalableItemCount;
        private float _endFillAmount;

        private Mask _mask;

        public void OnEnable()
        {
            if (_flapImage == null) {
                _flapImage = flap.GetComponent<BFImage>();
            }
            // Puts the flap behind its siblings and stops it catching clicks; SetDisable reverses
            // this.
            flap.SetAsFirstSibling();
            _flapImage.raycastTarget = false;
            _flapImage.ghost = false;

            _image = GetComponent<Image>();
            _curvedUIVertexEffect = GetComponent<CurvedUI.CurvedUIVertexEffect>();
            _curvedUIVertexEffect.CurvingRequired = true;

            // Filled only once, so re-enabling adds no duplicates.
            if (items3.Count == 0) {
                for (int i = 0; i < items.Count; i++) {
                    var image = items[i].GetComponent<BFImage>();
                    items3.Add(image);
                }
            }
            
            // Wires the focus callbacks once, after which the background panel's focus drives Show
            // and Hide.
            if (_rectRaycast == null) {
                _rectRaycast = backgroundRaycast.GetComponent<RectTransform>();
                _rectBG = bg.GetComponent<RectTransform>();

                _raycastBFSelectable = backgroundRaycast.GetComponent<BFSelectablePanel>();
                _raycastBFSelectable.lostFocus = Hide;
                _raycastBFSelectable.getFocus = Show;
            }
            
            // Starts the background fully transparent; Show fades it in over 0.2 s.
            backgroundRaycast.color = new Color(backgroundRaycast.color.r, backgroundRaycast.color.g, backgroundRaycast.color.b, 0);

            // Fetches and disables the Mask one frame later. The fill coroutines enable it only
            // while they animate.
            StartCoroutine(SetMaskCor());

            // Runs on the first enable only. It stores the full raycast width and shrinks the rect
            // to the background width. With the mask on, items start transparent so
            // ShowFillAmountCor can fade them in; without it they are opaque, because
            // ShowFillAmount only activates them.
            if(_maxWidth == 0) {
                _rectRaycastWidth = _rectRaycast.sizeDelta.x;
                _maxWidth = _rectRaycast.sizeDelta.x;
                _rectRaycast.sizeDelta = new Vector2(_rectBG.sizeDelta.x, _rectRaycast.sizeDelta.y);

                if (SettingController.isMaskOpen) {
                    for (int i = 0; i < items1.Count; i++) {
                        items1[i].color = new Color(items1[i].color.r, items1[i].color.g, items1[i].color.b, 0);
                    }

                    for (int i = 0; i < items2.Count; i++) {
                        items2[i].color = new Color(items2[i].color.r, items2[i].color.g, items2[i].color.b, 0);
                    }
                }
                else {
                    for (int i = 0; i < items1.Count; i++) {
                        items1[i].color = new Color(items1[i].color.r, items1[i].color.g, items1[i].color.b, 1);
                    }

                    for (int i = 0; i < items2.Count; i++) {
                        items2[i].color = new Color(items2[i].color.r, items2[i].color.g, items2[i].color.b, 1);
                    }
                }
            }
        }

        /// <summary>
        /// Snaps back to the collapsed width and fill without tweening, and deactivates every item
        /// in items1 and items2 regardless of the count.
        /// </summary>
        public void OnDisable()
        {
            _rectRaycast.sizeDelta = new Vector2(_rectBG.sizeDelta.x, _rectRaycast.sizeDelta.y);
            _image.fillAmount = startFillAmount;

            for (int i = 0; i < items1.Count; i++) {
                items1[i].gameObject.SetActive(false);
            }

            for (int i = 0; i < items2.Count; i++) {
                items2[i].gameObject.SetActive(false);
            }
        }

        private IEnumerator SetMaskCor()
        {
            yield return 0;
            _mask = gameObject.GetComponent<Mask>();
            _mask.enabled = false;
        }

        /// <summary>
        /// Brings the flap in front of its siblings and lets it catch clicks; the next OnEnable
        /// puts it back.
        /// </summary>
        public void SetDisable()
        {
            if (_flapImage == null) {
                _flapImage = flap.GetComponent<BFImage>();
            }
            flap.SetAsLastSibling();
            _flapImage.raycastTarget = true;
            _flapImage.ghost = true;
        }

        /// <summary>
        /// Uses three tiers. Up to 4 items keeps the collapsed fill and background width, 5 to 8
        /// uses midpoints, and 9 or more uses the full values. For example, with startFillAmount
        /// 0.2 and endFillAmount 0.6, a count of 6 gives 0.4. _rectBG and _maxWidth come from
        /// OnEnable, so call this only after OnEnable.
        /// </summary>
        public void SetAvalableItemCount(int avalableItemCount)
        {
            _avalableItemCount = avalableItemCount;
            if (avalableItemCount <= 4) {
                _endFillAmount = startFillAmount;
                _rectRaycastWidth = _rectBG.sizeDelta.x;
            }
            else if (avalableItemCount <= 8) {
                _endFillAmount = (endFillAmount + startFillAmount) / 2;
                _rectRaycastWidth = (_rectBG.sizeDelta.x + _maxWidth) / 2;
            }
            else {
                _endFillAmount = endFillAmount;
                _rectRaycastWidth = _maxWidth;
            }
        }

        public void Show()
        {
            backgroundRaycast.raycastTarget = true;
            backgroundRaycast.DOColor(new Color(backgroundRaycast.color.r, backgroundRaycast.color.g, backgroundRaycast.color.b, 1), 0.2f).SetEase(Ease.Linear);
            backgroundRaycast.ghost = false;

            // Kills an unfinished hide tween so the two scale tweens do not run against each
            // other.
            if (_hideScaleTweener != null)
            {
                if (!_hideScaleTweener.IsComplete())
                    _hideScaleTweener.Kill();
            }

            float startSacleX = this.transform.localScale.x;
            // Scales the duration by the distance left, so reversing mid-way takes only the
            // remaining share. For example, with sizeDuration 0.4, startSize 1, endSize 1.2 and a
            // current scale of 1.1, the duration is 0.4 × 0.1 / 0.2 = 0.2 s.
            float duration = sizeDuration * (endSize - startSacleX) / (endSize - startSize);

            _showScaleTweener = transform.DOScale(endSize, duration).SetEase(Ease.Linear);
            // The raycast rect widens at once; it is not tweened.
            _rectRaycast.sizeDelta = new Vector2(_rectRaycastWidth, _rectRaycast.sizeDelta.y);
            
            if (SettingController.isMaskOpen) {
                StartCoroutine(ShowFillAmountCor());
            }
            else {
                ShowFillAmount();
            }
        }
        
        public void Hide()
        {
            // Items stop taking clicks immediately, before the collapse starts.
            SetBFImagesRaycast(false);
            backgroundRaycast.ghost = true;

            if (_showScaleTweener != null)
            {
                if (!_showScaleTweener.IsComplete())
                    _showScaleTweener.Kill();
            }

            float startSacleX = this.transform.localScale.x;
            // Mirrors Show's formula: from a scale of 1.1 with the same settings, the collapse
            // takes 0.2 s.
            float duration = sizeDuration * (startSacleX - startSize) / (endSize - startSize);

            _hideScaleTweener = transform.DOScale(startSize, duration).SetEase(Ease.Linear);
            _rectRaycast.sizeDelta = new Vector2(_rectBG.sizeDelta.x, _rectRaycast.sizeDelta.y);
            
            if(SettingController.isMaskOpen) {
                // Unity does not run coroutines on an inactive object, so no fill animation starts
                // in that case.
                if(gameObject.activeInHierarchy) {
                    StartCoroutine(HideFileAmountCor());
                }
            }
            else {
                HideFileAmount();
            }
        }

        /// <summary>
        /// Jumps straight to the expanded state for the mask-off path. It sets the fill, marks the
        /// curved mesh dirty so it rebuilds, activates the counted items and enables their clicks.
        /// </summary>
        private void ShowFillAmount()
        {
            if (_image != null)
            {
                _image.fillAmount = _endFillAmount;

                _curvedUIVertexEffect.SetDirty();

                for (int i = 0; i < items1.Count; i++) {
                    // With 6 available items, items1[0] and items1[1] show (4 and 5 are below 6),
                    // and no items2 entry does (8 is not below 6).
                    if(i + 4 >= _avalableItemCount) {
                        break;
                    }
                    Image image = items1[i];
                    image.gameObject.SetActive(true);
                }

                for (int i = 0; i < items2.Count; i++) {
                    if(i + 8 >= _avalableItemCount) {
                        break;
                    }

                    Image image = items2[i];
                    image.gameObject.SetActive(true);
                }
                SetBFImagesRaycast(true);
            }
        }

        private IEnumerator ShowFillAmountCor()
        {
            _isShowing = true;
            _action1Finish = false;
            _action2Finish = false;

            _mask.enabled = true;
            if(_image != null) {
                // pre is seconds per unit of fill, so the whole range takes fillAmountDuration.
                // For example, 0.3 s over a fill of 0.2 to 0.5 gives pre 1, so each frame adds
                // exactly deltaTime.
                float pre = fillAmountDuration / (_endFillAmount - startFillAmount);

                // Ends early when a Hide coroutine clears _isShowing; the snap and click enabling
                // below are then skipped.
                while (_image.fillAmount < _endFillAmount && _isShowing) {
                    _image.fillAmount += Time.deltaTime / pre;

                    _curvedUIVertexEffect.SetDirty();

                    if (!_action1Finish && _image.fillAmount > precent1) {
                        _action1Finish = true;

                        for (int i = 0; i < items1.Count; i++) {
                            if(i + 4 >= _avalableItemCount) {
                                break;
                            }

                            Image image = items1[i];
                            image.gameObject.SetActive(true);
                            image.DOColor(new Color(image.color.r, image.color.g, image.color.b, 1), itemColorDuration).SetEase(Ease.Linear);
                        }
                    }

                    if (!_action2Finish && _image.fillAmount > precent2) {
                        _action2Finish = true;

                        for (int i = 0; i < items2.Count; i++) {
                            if(i + 8 >= _avalableItemCount) {
                                break;
                            }

                            Image image = items2[i];
                            image.gameObject.SetActive(true);
                            image.DOColor(new Color(image.color.r, image.color.g, image.color.b, 1), itemColorDuration).SetEase(Ease.Linear);
                        }
                    }

                    yield return 0;
                }

                // Snaps to the exact target, removing the overshoot of the last step, and only
                // then makes items clickable.
                if (_isShowing) {
                    _image.fillAmount = _endFillAmount;
                    SetBFImagesRaycast(true);
                }
            }
            // The mask turns off again whether the show finished or was interrupted.
            _mask.enabled = false;
        }

        /// <summary>
        /// Instant collapse for the mask-off path. A zero-length tween sets the background alpha to
        /// 0, the fill resets, and the counted items are deactivated.
        /// </summary>
        private void HideFileAmount()
        {
            backgroundRaycast.DOColor(new Color(backgroundRaycast.color.r, backgroundRaycast.color.g, backgroundRaycast.color.b, 0), 0).SetEase(Ease.Linear);

            if (_image != null)
            {
                _image.fillAmount = startFillAmount;
                _curvedUIVertexEffect.SetDirty();

                for (int i = 0; i < items1.Count; i++) {
                    if(i + 4 >= _avalableItemCount) {
                        break;
                    }

                    items1[i].gameObject.SetActive(false);
                }

                for (int i = 0; i < items2.Count; i++) {
                    if(i + 8 >= _avalableItemCount) {
                        break;
                    }

                    items2[i].gameObject.SetActive(false);
                }
            }
        }

        private IEnumerator HideFileAmountCor()
        {
            backgroundRaycast.DOColor(new Color(backgroundRaycast.color.r, backgroundRaycast.color.g, backgroundRaycast.color.b, 0), 0.2f).SetEase(Ease.Linear);

            _isShowing = false;
            // _mask is assigned one frame after OnEnable, so a Hide straight after enabling can
            // find it null.
            if (_mask != null) {
                _mask.enabled = true;
            }
            if (_image != null) {
                float pre = fillAmountDuration / (_endFillAmount - startFillAmount);

                // Shrinks at the same rate as the show. A new Show sets _isShowing, which ends
                // this loop and skips the reset below.
                while (_image.fillAmount > startFillAmount && !_isShowing) {
                    _image.fillAmount -= Time.deltaTime / pre;
                    _curvedUIVertexEffect.SetDirty();

                    yield return 0;
                }

                if (!_isShowing) {
                    _image.fillAmount = startFillAmount;                   

                    // Items go transparent as well as inactive, so the next masked show fades them
                    // in from zero.
                    for (int i = 0; i < items1.Count; i++) {
                        if(i + 4 >= _avalableItemCount) {
                            break;
                        }

                        items1[i].color = new Color(items1[i].color.r, items1[i].color.g, items1[i].color.b, 0);
                        items1[i].gameObject.SetActive(false);
                    }

                    for (int i = 0; i < items2.Count; i++) {
                        if(i + 8 >= _avalableItemCount) {
                            break;
                        }

                        items2[i].color = new Color(items2[i].color.r, items2[i].color.g, items2[i].color.b, 0);
                        items2[i].gameObject.SetActive(false);
                    }
                }
            }
            if (_mask != null) {
                _mask.enabled = false;
            }
        }

        /// <summary>
        /// Toggles clicks for the counted items. Enabling also activates inactive items1 and items2
        /// images, but disabling leaves active ones active. items3 follows the raw count with no
        /// offset, so a count of 3 touches only the first three buttons.
        /// </summary>
        public void SetBFImagesRaycast(bool raycast)
        {
            for (int i = 0; i < items1.Count; i++) {
                if(i + 4 >= _avalableItemCount) {
                    break;
                }

                items1[i].raycastTarget = raycast;
                if(!items1[i].gameObject.activeInHierarchy) {
                    items1[i].gameObject.SetActive(raycast);
                }
            }

            for (int i = 0; i < items2.Count; i++) {
                if(i + 8 >= _avalableItemCount) {
                    break;
                }

                items2[i].raycastTarget = raycast;
                if(!items2[i].gameObject.activeInHierarchy) {
                    items2[i].gameObject.SetActive(raycast);
                }
            }

            for (int i = 0; i < items3.Count; i++) {
                if(i >= _avalableItemCount) {
                    break;
                }
                items3[i].raycastTarget = raycast;
            }
        }
    }
}
