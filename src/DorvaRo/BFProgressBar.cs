/*
 * A seek bar that lets the user pick a playback position by keeping focus on its background.
 * BGItem's focus callbacks call ResetHit, which shows the hover marker (HitBar), doubles the bar's
 * height and starts a dwell timer. Each hit-position callback moves the marker and shows the time
 * under it. Update fills HitFillImg as the timer runs, and once focus has stayed for ClickTime
 * seconds, OnHit writes the position to the Slider and reports it through ChangeProgress. Start
 * must run first, because it wires these callbacks and caches the geometry that every later
 * calculation uses.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using Horizon;

namespace DorvaRo
{
    public class BFProgressBar : BFNodeBase
    {
        /// <summary>
        /// Seconds that focus must stay on the bar before the hovered position is committed as the
        /// new value.
        /// </summary>
        public float ClickTime = 1f;
        /// <summary>
        /// Receives the committed normalized position, from 0 at the left edge to 1 at the right.
        /// </summary>
        public System.Action<float> ChangeProgress;
        public Slider Slider; 
        public GameObject SliderBar;
        public BFButton BGItem;
        public RectTransform HitBar;

        public Image HitFillImg;

        /// <summary>
        /// True while the marker is shown and the dwell timer is running; SetTimeText and Update
        /// only act while it is set.
        /// </summary>
        bool HasHit;
        float HitTime;
        /// <summary>
        /// Pointer x measured from the background's left edge, in the same units as BGWidth.
        /// </summary>
        float HitPosX;
        float BGPosX;
        float BGWidth;
        float HitBarHalfWidth;
        /// <summary>
        /// Set by ResetHit(true), so that the next hit position becomes FocusPos, the reference for
        /// the 30-unit movement check.
        /// </summary>
        bool FirstFocus;
        RectTransform backGroundRectTransform;
        Vector2 HitPos;
        Vector2 FocusPos;
        Vector2 OrigSize;
        /// <summary>
        /// Total length in the unit FormatIntToTimeStr expects; that method divides by 1000, so
        /// milliseconds.
        /// </summary>
        public int TotalTime;
        RectTransform SliderRect;
        Text TimeText;

        public bool CanSeek = true;

        CurvedUI.CurvedUIVertexEffect _curvedUIVertexEffect;
    
        // Use this for initialization
        public void Start()
        {
            BGItem.HitPositon = true;
            SliderRect = Slider.GetComponent<RectTransform>();
            if (HitFillImg != null)
            {
                _curvedUIVertexEffect = HitFillImg.GetComponent<CurvedUI.CurvedUIVertexEffect>();
            }
            // Kept so that the bar can be doubled in height while hovering and restored
            // afterwards.
            OrigSize = SliderRect.sizeDelta;
            HitBar.gameObject.SetActive(false);
            TimeText = HitBar.GetComponentInChildren<Text>();
            HasHit = false;
            backGroundRectTransform = BGItem.GetComponent<RectTransform>();
            BGItem.setHitPositionAction = SetHitPosition;
            BGItem.getFocus = () => { ResetHit(true); };
            BGItem.lostFocus = () => { ResetHit(false); };

            HitPos = HitBar.anchoredPosition;
            // These sizes are read only here, so a later resize of the background or the marker is
            // not reflected in hit calculations.
            HitBarHalfWidth = HitBar.rect.width / 2f;
            // rect.x is the left edge relative to the pivot; for a 400-wide centered rect it is
            // -200.
            BGPosX = backGroundRectTransform.rect.x;
            BGWidth = backGroundRectTransform.rect.width;
        }

        void Update()
        {
            if (HasHit)
            {
                HitTime += Time.deltaTime;
                if (HitTime < ClickTime)
                {
                    // With ClickTime 1 and 0.25 s elapsed, the ring is a quarter full.
                    HitFillImg.fillAmount = HitTime / ClickTime;
                    if (_curvedUIVertexEffect != null)
                    {
                        // The curved-UI effect has to be marked dirty to rebuild the changed fill
                        // mesh.
                        _curvedUIVertexEffect.SetDirty();
                    }
                }
                else
                {
                    OnHit();
                }
            }
        }

        void SetTimeText(string str)
        {
            if (HasHit && TimeText != null )
            {
                TimeText.text = str;
            }
        }

        void OnHit()
        {
            // For example, HitPosX 100 on a 400-wide background gives a value of 0.25.
            Slider.value = HitPosX / BGWidth;
            if (ChangeProgress != null)
            {
                ChangeProgress(Slider.value);
            }
            // Hides the marker and clears HasHit, so OnHit fires only once per dwell.
            ResetHit(false);
        }

        public void SetValue(float value)
        {
            if (Slider != null)
            {
                Slider.value = value;
            }
        }

        public override void SetHitPosition(Vector3 position)
        {
            // The base call runs before the CanSeek check, so it happens even when seeking is
            // disabled.
            base.SetHitPosition(position);
            if (!CanSeek)
            {
                return;
            }

            // For example, BGPosX -200 and position.x 0 give HitPosX 200; with a half width of 20
            // the marker is anchored at 180, centered on the pointer.
            HitPosX = position.x - BGPosX;
            HitPos.x = HitPosX - HitBarHalfWidth;
            if (FirstFocus)
            {
                FirstFocus = false;
                FocusPos = HitPos;
            }
            else if (Mathf.Abs(FocusPos.x - HitPos.x) > 30f)
            {
                if (HasHit)
                {
                    ResetHit(true);
                }
            }

            HitBar.anchoredPosition = HitPos;

            // HitPosX 200 on a 400-wide bar with TotalTime 600000 gives 300000, which is shown as
            // "00:05:00".
            float seekTime = HitPosX * TotalTime / BGWidth;

            SetTimeText(FormatIntToTimeStr((int)(seekTime)));
        }

        void ResetHit(bool focus)
        {
            if (!CanSeek)
            {
                return;
            }
            if (focus)
            {
                HitBar.gameObject.SetActive(true);
                HitFillImg.fillAmount = 0f;
                HitTime = 0f;
                SliderBar.SetActive(false);
                HasHit = true;
                
                // The bar is drawn at double height while the marker is active.
                SliderRect.sizeDelta = new Vector2(OrigSize.x, OrigSize.y * 2);
                FirstFocus = true;
            }
            else
            {
                HitBar.gameObject.SetActive(false);
                SliderBar.SetActive(true);
                HasHit = false;

                SliderRect.sizeDelta = OrigSize;
            }
        }

        void OnDestroy()
        {
            
        }

        /// <summary>
        /// Steps forward by 0.01 and caps the result at 1. The step is only reported through
        /// ChangeProgress; Slider.value is left unchanged here.
        /// </summary>
        void RightCallback()
        {
            if (ChangeProgress != null)
            {
                if (Slider.value + 0.01f >= 1)
                {
                    ChangeProgress(1);
                }
                else
                {
                    ChangeProgress(Slider.value + 0.01f);
                }
            }
            ResetHit(false);
        }

        /// <summary>
        /// Steps back by 0.01 and floors the result at 0. As with RightCallback, only
        /// ChangeProgress receives the result.
        /// </summary>
        void LeftCallback()
        {
            if (ChangeProgress != null)
            {
                if (Slider.value - 0.01f <= 0)
                {
                    ChangeProgress(0);
                }
                else
                {
                    ChangeProgress(Slider.value - 0.01f);
                }
            }
            ResetHit(false);
        }


        /// <summary>
        /// Turns milliseconds into "hh:mm:ss". For example, 3725000 becomes 3725 s, then 62 min 5
        /// s, then 1 h 2 min, which gives "01:02:05". Hours are not capped, so 100 hours prints as
        /// "100".
        /// </summary>
        public static string FormatIntToTimeStr(int nSeek)
        {
            int nHour = 0;
            int nMin = 0;
            int nsecond = nSeek / 1000;
            if (nsecond >= 60)
            {
                nMin = nsecond / 60;
                nsecond %= 60;
            }

            if (nMin >= 60)
            {
                nHour = nMin / 60;
                nMin %= 60;
            }

            string shour = nHour < 10 ? ("0" + nHour) : nHour.ToString();
            string smin = nMin < 10 ? ("0" + nMin) : nMin.ToString();
            string ssecond = nsecond < 10 ? ("0" + nsecond) : nsecond.ToString();

            return shour + ":" + smin + ":" + ssecond;
        }
    }
}
