/*
 * Pop-up bar that shows brightness or volume as a row of up to ten level items and reads and
 * writes the system values through PublicService. InitView picks which panel and Switch pair is
 * active and builds the row from the current system value. The Add and Reduce methods then step
 * the system value by a tenth and rebuild the row through ChangePower, which moves items between
 * the visible _powerQ and the hidden _warehouseQ. Every change zeroes _countdown, and the AutoHide
 * coroutine started on enable sends CloseGALVETIXInputView once four seconds pass without one.
 * _switch is set only by InitView for Brightness or Volume, and ChangeSwitch reads it.
 */
using System.Collections;
using System.Collections.Generic;
using Services;
using UnityEngine;

public class GALVETIXInputView : BaseView
{
    protected const float _autoHideTime = 4f;
    protected Switch _switch;

    [System.Serializable]
    public class Switch
    {
        public GameObject Open;
        public GameObject Close;
    }
    [SerializeField]
    protected GameObject _powerItem;
    /// <summary>
    /// Visible level items, one per tenth; its Count is the displayed level 0..10, and the Reduce
    /// methods step down from it.
    /// </summary>
    protected Queue<GameObject> _powerQ = new Queue<GameObject>();

    /// <summary>
    /// Hidden items kept so ChangePower can reuse them instead of instantiating again.
    /// </summary>
    protected Queue<GameObject> _warehouseQ = new Queue<GameObject>();
    protected float _countdown;
    protected Coroutine _autoHide;
    /// <summary>
    /// System maximum volume, fetched once by the first AddVolume that needs it.
    /// </summary>
    protected int? _systemMaxVolume;

    [SerializeField]
    protected GameObject _brightness;

    [SerializeField]
    protected Switch _brightnessSwitch;

    [SerializeField]
    protected GameObject _volume;
    [SerializeField]
    protected Switch _volumeSwitch;

    /// <summary>
    /// Sets the elapsed auto-hide time directly, for example 0 to restart the four-second wait.
    /// </summary>
    public float Countdown
    {
        set
        {
            _countdown = value;
        }
    }

    public override void ViewBind()
    {
        base.ViewBind();
        RegisterAction(typeof(GALVETIXInputViewAction).Name);
    }

    protected void OnEnable()
    {
        base.OnEnable();
        // Each enable starts a fresh four-second auto-hide timer.
        StartAutoHide();
    }

    protected void OnDisable()
    {
        StopAutoHide();
    }

    public void AddVolume()
    {
        if (_powerQ.Count >= 10)
        {
            return;
        }

        int systemCurrent = PublicService.GetVolumeCurrent();
        int powerCount = 0;
        if (systemCurrent >= 100)
        {
            powerCount = 10;
        }
        else
        {
            if (_systemMaxVolume == null)
            {
                _systemMaxVolume = PublicService.GetVolumeMax();
            }
            // Converts the percentage to the system's raw scale, adds a tenth of the maximum and
            // converts back: with a maximum of 15 and a current value of 40, 6 + 1.5 = 7.5 gives
            // 50, which shows five items.
            float systemRate = systemCurrent * _systemMaxVolume.Value / 100f;

            float tmpSystemRate = systemRate + _systemMaxVolume.Value / 10f;
            int powerVolume = Mathf.RoundToInt((tmpSystemRate * 100f / _systemMaxVolume.Value));
            // From 95 the step would reach 105, so it is clamped to 100, which shows ten items.
            if (powerVolume > 100)
            {
                powerVolume = 100;
            }

            // Integer division drops the remainder, so 45 shows four items.
            powerCount = powerVolume / 10;
            PublicService.SetVolumeCurrent(powerVolume);
        }
        ChangePower(powerCount);

        ChangeSwitch();
    }

    public void ReduceVolume()
    {
        if (_powerQ.Count <= 0)
        {
            return;
        }

        // Reducing works from the displayed count, not the system value: with six items it sets
        // the volume to 50 and shows five.
        int powerVolume = (_powerQ.Count - 1) * 10;
        PublicService.SetVolumeCurrent(powerVolume);
        ChangePower(_powerQ.Count - 1);

        ChangeSwitch();
    }

    public void UpdateVolume()
    {
        int currentVolume = PublicService.GetVolumeCurrent();
        // Volume 0..100 maps to 0..10 items by integer division.
        ChangePower(currentVolume / 10);
        ChangeSwitch();
    }

    public void AddBrightness()
    {
        if (_powerQ.Count >= 10)
        {
            return;
        }

        int systemCurrent = PublicService.GetBrightnessUser();
        int powerCount = 0;
        if (systemCurrent >= 255)
        {
            powerCount = 10;
        }
        else
        {
            float systemRate = systemCurrent;

            // Brightness runs 0..255 and one step adds 25.5. From 100, 125.5 rounds to 126 for the
            // system, and 125.5/255*100 = 49.2 rounds to 49, which gives four items.
            float tmpSystemRate = systemRate + 255f / 10f;
            int systemBrightUser = Mathf.RoundToInt((tmpSystemRate));
            powerCount = Mathf.RoundToInt(tmpSystemRate / 255 * 100) / 10;
            // From 240 the step goes past 255, so both the value and the item count are clamped to
            // the top.
            if (systemBrightUser > 255)
            {
                systemBrightUser = 255;
                powerCount = 10; 
            }
            PublicService.SetBrightnessUser(systemBrightUser);
        }
        ChangePower(powerCount);

        ChangeSwitch();
    }

    public void ReduceBrightness()
    {
        if (_powerQ.Count <= 0)
        {
            return;
        }
        // Sets the brightness for one fewer item: with six items, 50% of 255 = 127.5 rounds to
        // 128.
        int systemBrightUser = Mathf.RoundToInt((((_powerQ.Count-1) * 10) / 100f) * 255);

        PublicService.SetBrightnessUser(systemBrightUser);
        ChangePower(_powerQ.Count - 1);

        ChangeSwitch();
    }

    public void InitView(PopViewType type)
    {
        // Both panels are hidden first; for PopViewType.Null neither is shown again and the row is
        // emptied.
        _brightness.SetActive(false);
        _volume.SetActive(false);
        int powerCount = 0;
        switch (type)
        {
            case PopViewType.Brightness:
                _brightness.SetActive(true);

                int systemBright = PublicService.GetBrightnessUser();
                // Same 0..255 to 0..10 mapping: 128 gives 50.2, which rounds to 50 and shows five
                // items.
                powerCount = Mathf.RoundToInt((systemBright / 255f) * 100) / 10;
                _switch = _brightnessSwitch;
                break;
            case PopViewType.Volume:
                _volume.SetActive(true);
                int systemVolume = PublicService.GetVolumeCurrent();
                powerCount = systemVolume / 10;
                _switch = _volumeSwitch;
                break;
            default :
                break;
        }
        ChangePower(powerCount);
        ChangeSwitch();
    }

    protected void ChangePower(int powerCount)
    {
        // Any level change restarts the auto-hide wait.
        _countdown = 0;
        // A positive difference shows more items, reusing hidden ones first and only then cloning
        // the template under its parent. A negative one moves items from the front of the queue
        // into hiding.
        int changeVal = (powerCount) - _powerQ.Count;
        if (changeVal > 0)
        {
            for (; changeVal > 0; changeVal--)
            {
                GameObject tmpItem;
                if (_warehouseQ.Count > 0)
                {
                    tmpItem = _warehouseQ.Dequeue();
                }
                else
                {
                    tmpItem = GameObject.Instantiate(_powerItem);
                    tmpItem.transform.SetParent(_powerItem.transform.parent, false);
                }
                tmpItem.SetActive(true);
                _powerQ.Enqueue(tmpItem);
            }
        }
        else if (changeVal < 0)
        {
            while (changeVal < 0)
            {
                changeVal++;
                GameObject tmpItem = _powerQ.Dequeue();
                tmpItem.SetActive(false);
                _warehouseQ.Enqueue(tmpItem);
            }
        }
    }
    IEnumerator AutoHide()
    {
        // Adds frame time until four seconds pass; ChangePower or the Countdown setter can zero it
        // while this loops.
        while (_countdown < _autoHideTime)
        {
            _countdown += Time.deltaTime;
            yield return 0;
        }
        App.Notifier.SendNotification("CloseGALVETIXInputView");
    }

    protected void ChangeSwitch()
    {
        bool isOpen = false;
        // Open shows when at least one level item is visible, Close shows at zero.
        if (_powerQ.Count > 0)
        {
            isOpen = true;
        }

        _switch.Open.SetActive(isOpen);
        _switch.Close.SetActive(!isOpen);
    }

    public void StartAutoHide()
    {
        // Unity cannot start a coroutine on an inactive object, so nothing happens while inactive.
        if (!gameObject.activeSelf)
        {
            return;
        }
        // Any running timer is stopped first, so only one AutoHide coroutine runs.
        if (_autoHide != null)
        {
            StopCoroutine(_autoHide);
        }
        _countdown = 0f;
        _autoHide = StartCoroutine(AutoHide());
    }

    public void StopAutoHide()
    {
        if (!gameObject.activeSelf)
        {
            return;
        }
        if (_autoHide != null)
        {
            StopCoroutine(_autoHide);
        }
        _countdown = 0f;
    }

}
