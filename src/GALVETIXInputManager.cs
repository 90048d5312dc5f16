/*
 * Polls controller buttons and keyboard keys every frame and turns them into App.Notifier
 * notifications, public callbacks and UI pointer clicks. EnableInput gates all polling,
 * EnableOnlyInputOK lets only the OK/A click through, and OnlyGameHandle replaces direction
 * handling with single "OnlyHandle" notifications. Held volume and direction buttons repeat
 * through InvokeRepeating once per second until they are released. Platform callbacks subscribed
 * in OnEnable drive two modes: save power hides objects, dims brightness, blanks the eye cameras,
 * drops to 1 fps and freezes time, while regular mode reverses each of these. Tracker loss, or
 * Escape, restores regular mode and returns the device to portrait.
 */
using Horizon.Audio;
using AlroliaSample.CrossPlatformInput;
using System;
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;
using DorvaRo;
using System.Collections.Generic;

public class GALVETIXInputManager : MonoBehaviour
{
    /// <summary>
    /// Reused across OK presses; Reset clears it instead of allocating a new one each time.
    /// </summary>
    PointerEventData pointerEventData;

    /// <summary>
    /// Brightness the user had before power saving. It is null until the light sensor first asks to
    /// save power, and it is read later to restore brightness.
    /// </summary>
    int? _userBrightness;
    bool _isTracker = false;

    /// <summary>
    /// GearVRController connectCheck
    /// </summary>
    bool? _connectGALVETIX5Way;

    public bool IsTracker
    {
        get
        {
            return _isTracker;
        }
    }

    /// <summary>
    /// OnTrackerCallback sets this back to null when the tracker drops, unless a firmware upload
    /// has just finished.
    /// </summary>
    public bool? ConnectGALVETIX5Way
    {
        get
        {
            return _connectGALVETIX5Way;
        }
        set
        {
            _connectGALVETIX5Way = value;
        }
    }
    /// <summary>
    /// 游戏结束，危险视图弹出，结算界面等是否监听OK键点击
    /// </summary>
    public bool EnableInput { private get; set; }
    /// <summary>
    /// 游戏内只上报OK，BACK键
    /// </summary>
    public bool EnableOnlyInputOK { private get; set; }
    /// <summary>
    /// 游戏内只上报左右键
    /// </summary>
    public bool OnlyGameHandle { get; set; }

    /// <summary>
    /// 是否能够调低亮度
    /// </summary>
    public bool EnableBrightness { get; set; }
    /// <summary>
    /// Registers this object as the singleton before Instance would need to search the scene, and
    /// starts with full input enabled.
    /// </summary>
    void Awake()
    {
        _instance = this;
        this.EnableInput = true;
        this.EnableOnlyInputOK = false;

    }

    #region Update
    /// <summary>
    /// Set by each handled press or release but not reset in this class. Once true, JoystickReport
    /// runs every frame, and whether a report is sent depends on the firmware service flag, which
    /// is turned off after one report.
    /// </summary>
    bool _enableJoystickReport;

    void Update()
    {
        /////OK/////
        if (!this.EnableInput)
        {
            // CancelInvoke with no argument stops every pending repeat on this component, so a
            // held volume or direction button stops firing while input is off.
            CancelInvoke();
            return;
        }
        if (CrossPlatformInputManager.GetButtonDown("OK") || CrossPlatformInputManager.GetButtonDown("A") || Input.GetKeyDown(KeyCode.A))
        {
            _enableJoystickReport = true;
            // The click goes to the node under the center cross. With no node or no event system,
            // the press only sets the report flag.
            if (CenterCross.Instance.CurrentNode != null && EventSystem.current != null)
            {
                if (pointerEventData == null)
                    pointerEventData = new PointerEventData(EventSystem.current);
                else
                    pointerEventData.Reset();
                // Sends a pointer click to that object as though it had been tapped.
                ExecuteEvents.Execute(CenterCross.Instance.CurrentNode.gameObject, pointerEventData, ExecuteEvents.pointerClickHandler);
            }
        }
        if (this.EnableOnlyInputOK)
        {
            // In OK-only mode the click above has already been handled; all repeats are then
            // cancelled and nothing else is polled this frame.
            CancelInvoke();
            return;
        }

        /////////菜单/////////
        if (CrossPlatformInputManager.GetButtonUp("MENU") || CrossPlatformInputManager.GetButtonUp("X") || Input.GetKeyUp(KeyCode.M))
        {
            _enableJoystickReport = true;
            NotifyInputMenuUp();
        }
        /////////返回/////////
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape is treated as tracker loss and returns to portrait. The counter makes the
            // following frame skip the back-button check, so B, C or Backspace presses in that
            // frame are ignored.
            this.curEscFrameCount = 1;
            OnTrackerCallback(false);
        }
        else if (this.curEscFrameCount == 1)
        {
            this.curEscFrameCount = 0;
        }
        else
        {
            if (
                 (CrossPlatformInputManager.GetButtonDown("C") ||
                 CrossPlatformInputManager.GetButtonDown("B"))
                 || Input.GetKeyDown(KeyCode.Backspace)
                )
            {
                _enableJoystickReport = true;
                // Back presses are debounced: after one is accepted, BackClickCor blocks further
                // presses for _backDuration seconds.
                if (_canClickBackBtn)
                {
                    _canClickBackBtn = false;
                    bool isClose = false;
                    // isClose becomes true only if a listener reports the press as handled during
                    // SendNotification itself; otherwise the popup or bottom back button path
                    // runs.
                    App.Notifier.SendNotification("InputCDown", null, (handled) =>
                    {
                        isClose = (bool)handled;
                    });
                    // An unhandled back press closes the top popup first, and only when no popup
                    // is open does it ask for the bottom back button to close.
                    if (!isClose)
                    {
                        if (App.UIMgr.HasPopupOpen)
                        {
                            App.UIMgr.ClosePopup();
                        }
                        else
                        {
                            App.Notifier.SendNotification("CloseBottomBackBtn");
                        }
                    }
                    StartCoroutine(BackClickCor());
                }
            }
        }
        /////////声音添加/////
        if (CrossPlatformInputManager.GetButtonDown("VOLUME_UP") || Input.GetKeyDown(KeyCode.KeypadPlus))
        {
            _enableJoystickReport = true;
            // Fires once immediately (delay 0) and then every second while the key stays down; the
            // matching release cancels the repeat.
            InvokeRepeating("NotifyInputVolumeUp", 0, 1f);
        }
        if (CrossPlatformInputManager.GetButtonUp("VOLUME_UP") || Input.GetKeyUp(KeyCode.KeypadPlus))
        {
            _enableJoystickReport = true;
            CancelInvoke("NotifyInputVolumeUp");
            // Sent once on release, after the repeat has stopped.
            App.Notifier.SendNotification("UpdateGALVETIXInputVolume");
        }

        ////////////声音减少/////
        if (CrossPlatformInputManager.GetButtonDown("VOLUME_DOWN") || Input.GetKeyDown(KeyCode.KeypadMinus))
        {
            _enableJoystickReport = true;
            InvokeRepeating("NotifyInputVolumeDown", 0, 1f);
        }
        if (CrossPlatformInputManager.GetButtonUp("VOLUME_DOWN") || Input.GetKeyUp(KeyCode.KeypadMinus))
        {
            _enableJoystickReport = true;
            CancelInvoke("NotifyInputVolumeDown");
            App.Notifier.SendNotification("UpdateGALVETIXInputVolume");
        }
        ////////////上/////
        if (CrossPlatformInputManager.GetButtonDown("UP") || Input.GetKeyDown(KeyCode.UpArrow))
        {
            // In game-handle mode a press sends one OnlyHandle notification, with no repeat and no
            // report flag.
            if (this.OnlyGameHandle)
            {
                App.Notifier.SendNotification("OnlyHandleInputUp");
            }
            else
            {
                _enableJoystickReport = true;
                InvokeRepeating("NotifyInputUp", 0, 1f);
            }
        }
        if ((CrossPlatformInputManager.GetButtonUp("UP") || Input.GetKeyUp(KeyCode.UpArrow)))
        {
            if (this.OnlyGameHandle)
            {
                // Release notifications in this mode end in a second "Down", for example
                // OnlyHandleInputUpDown for releasing UP.
                App.Notifier.SendNotification("OnlyHandleInputUpDown");
            }
            else
            {
                _enableJoystickReport = true;
                CancelInvoke("NotifyInputUp");
            }
        }
        ////////下///////
        if (CrossPlatformInputManager.GetButtonDown("DOWN") || Input.GetKeyDown(KeyCode.DownArrow))
        {
            if (this.OnlyGameHandle)
            {
                App.Notifier.SendNotification("OnlyHandleInputDown");
            }
            else
            {
                _enableJoystickReport = true;
                InvokeRepeating("NotifyInputDown", 0, 1f);
            }
        }
        if ((CrossPlatformInputManager.GetButtonUp("DOWN") || Input.GetKeyUp(KeyCode.DownArrow)))
        {
            if (this.OnlyGameHandle)
            {
                App.Notifier.SendNotification("OnlyHandleInputDownDown");
            }
            else
            {
                _enableJoystickReport = true;
                CancelInvoke("NotifyInputDown");
            }
        }
        /////左///////
        if (CrossPlatformInputManager.GetButtonDown("LEFT") || Input.GetKeyDown(KeyCode.LeftArrow))
        {
            if (this.OnlyGameHandle)
            {
                App.Notifier.SendNotification("OnlyHandleInputLeft");
            }
            else
            {
                _enableJoystickReport = true;
                // Left also steps the horizontal rocker when one exists, then starts repeating
                // NotityInputLeft and sends InputLeftDown once.
                if (HorizontalRockController.Instance != null)
                {
                    HorizontalRockController.Instance.ToLeft();
                }
                // The string must match the method name exactly as spelled, NotityInputLeft; the
                // release below cancels the repeat by the same string.
                InvokeRepeating("NotityInputLeft", 0, 1f);
                App.Notifier.SendNotification("InputLeftDown");
            }
        }
        if ((CrossPlatformInputManager.GetButtonUp("LEFT") || Input.GetKeyUp(KeyCode.LeftArrow)))
        {
            if (this.OnlyGameHandle)
            {
                App.Notifier.SendNotification("OnlyHandleInputLeftDown");
            }
            else
            {
                _enableJoystickReport = true;
                CancelInvoke("NotityInputLeft");
                App.Notifier.SendNotification("InputLeftUp");
            }
        }
        //////右////
        if (CrossPlatformInputManager.GetButtonDown("RIGHT") || Input.GetKeyDown(KeyCode.RightArrow))
        {
            if (this.OnlyGameHandle)
            {
                App.Notifier.SendNotification("OnlyHandleInputRight");
            }
            else
            {
                _enableJoystickReport = true;
                if (HorizontalRockController.Instance != null)
                {
                    HorizontalRockController.Instance.ToRight();
                }
                InvokeRepeating("NotityInputRight", 0, 1f);
                App.Notifier.SendNotification("InputRightDown");
            }
        }
        if ((CrossPlatformInputManager.GetButtonUp("RIGHT") || Input.GetKeyUp(KeyCode.RightArrow)))
        {
            if (this.OnlyGameHandle)
            {
                App.Notifier.SendNotification("OnlyHandleInputRightDown");
            }
            else
            {
                _enableJoystickReport = true;
                CancelInvoke("NotityInputRight");
                App.Notifier.SendNotification("InputRightUp");
            }
        }
        // Reached with the flag set after any recognised press or release in this frame or an
        // earlier one.
        if (_enableJoystickReport)
        {
            JoystickReport();
        }
    }
    #endregion
    #region "外接设备回调"
    void OnEnable()
    {
        // Subscribed here and removed in OnDisable, so a disabled manager receives no platform
        // events.
        AndroidCallback.Instance.TrackerCallback += OnTrackerCallback;
        AndroidCallback.Instance.LightSensorCallback += OnLightSensorCallback;
        AndroidCallback.Instance.JoystickStatusCallback += OnJoystickStatusCallback;

        // Listens to its own static event, so entering save power also toggles
        // GALVETIXViewManager's hidden objects alongside any other listeners.
        GALVETIXInputManager.SavePowerCallback += OnSavePowerCallback;
    }

    void OnDisable()
    {
        AndroidCallback.Instance.TrackerCallback -= OnTrackerCallback;
        AndroidCallback.Instance.LightSensorCallback -= OnLightSensorCallback;
        AndroidCallback.Instance.JoystickStatusCallback -= OnJoystickStatusCallback;

        GALVETIXInputManager.SavePowerCallback -= OnSavePowerCallback;
    }

    public static Action LandscapeToPortraitCallback;

    /// <summary>
    /// Invoked with true by SavePowerPattern and with false by RegularPattern.
    /// </summary>
    public static Action<bool> SavePowerCallback;
    /// <summary>
    /// Runs on tracker loss. It notifies listeners, switches to portrait, closes all UI, re-enables
    /// full input and shows the cross, then passes the last horizontal version data to the Android
    /// side, or zeros and empty strings when there is none.
    /// </summary>
    void LandscapeToPortrait()
    {
        if (LandscapeToPortraitCallback != null) LandscapeToPortraitCallback();
        Services.PublicService.SetOrientationMode(true);
        // Read before the views are closed below.
        HorizonalVersionData horizonalVersionData = App.UIMgr.GetHorizonalVersionData();
        App.UIMgr.CloseAllViews();
        App.UIMgr.CloseAllPopups();
        App.UIMgr.HidePersistentView("MainHeadView");
        EnableOnlyInputOK = false;
        EnableInput = true;
        CenterCross.Instance.SetVisible(true);
        if (horizonalVersionData == null)
        {
            Services.PublicService.UnityToAndroid(0, 0, string.Empty, string.Empty, string.Empty, null);
        }
        else
        {
            Services.PublicService.UnityToAndroid(horizonalVersionData.type, horizonalVersionData.subType, horizonalVersionData.url,
                horizonalVersionData.title, horizonalVersionData.resId, horizonalVersionData.jaData);
        }
    }

    /// <summary>
    /// Adds Time.deltaTime once per frame until _backDuration (0.3 s) has passed. deltaTime is
    /// scaled, so while timeScale is 0 the count does not advance.
    /// </summary>
    IEnumerator BackClickCor()
    {
        float time = 0;
        while (time < _backDuration)
        {
            time += Time.deltaTime;
            yield return 0;
        }
        _canClickBackBtn = true;
    }
    #endregion
    #region "事件触发上报"
    void NotifyInputVolumeUp()
    {
        App.Notifier.SendNotification("InputVolumeUp");
    }

    void NotifyInputVolumeDown()
    {
        App.Notifier.SendNotification("InputVolumeDown");
    }

    void NotifyInputUp()
    {
        App.Notifier.SendNotification("InputUp");
    }

    void NotifyInputDown()
    {
        App.Notifier.SendNotification("InputDown");
    }

    /// <summary>
    /// Invoked before the InputMenuUp notification on each menu release.
    /// </summary>
    public System.Action MenuCallback;
    void NotifyInputMenuUp()
    {
        if (MenuCallback != null) MenuCallback();
        App.Notifier.SendNotification("InputMenuUp");
    }

    public System.Action LeftCallback;
    /// <summary>
    /// Runs at the press itself and then once per second while left is held.
    /// </summary>
    void NotityInputLeft()
    {
        if (LeftCallback != null) LeftCallback();
        App.Notifier.SendNotification("InputLeft");
    }

    public System.Action RightCallback;
    void NotityInputRight()
    {
        if (RightCallback != null) RightCallback();
        App.Notifier.SendNotification("InputRight");
    }
    #endregion



    #region 第五代眼镜
    Action<object> CloseCallbck;

    /// <summary>
    /// Mode 1 moves the main camera from the head to the head's parent and enters game-handle mode,
    /// but only if that mode is not already on. Any other mode reattaches the camera to the head,
    /// leaves game-handle mode and always resets both rotations and the FOV.
    /// </summary>
    public void ChangeControlMode(int mode)
    {
        AlroliaVRHead head = BFMJVRHeadManager.Instance.BFMJVRHead;
        Debug.LogError("ChangeControlMode[" + mode + "][" + OnlyGameHandle + "][" + this.EnableOnlyInputOK + "]");
        if (mode == 1)
        {
            if (!OnlyGameHandle)
            {
                // With the camera under the head's parent, rotating the head transform no longer
                // carries the camera with it.
                head.getMainCamera().transform.SetParent(head.transform.parent);
                head.getMainCamera().transform.rotation = Quaternion.identity;
                this.OnlyGameHandle = true;
                BFMJVRHandleManager.Instance.ResetFov(true);
                head.transform.rotation = Quaternion.identity;
            }
        }
        else
        {
            head.getMainCamera().transform.SetParent(head.transform);
            this.OnlyGameHandle = false;
            head.transform.rotation = Quaternion.identity;
            head.getMainCamera().transform.rotation = Quaternion.identity;
            BFMJVRHandleManager.Instance.ResetFov(false);
        }
    }

    #endregion

    #region 回调
    /// <summary>
    /// true deactivates every object in the view manager's _hideObjects, and false reactivates
    /// them.
    /// </summary>
    private void OnSavePowerCallback(bool isSavingPower)
    {
        foreach (var item in GALVETIXViewManager.Instance._hideObjects)
        {
            item.SetActive(!isSavingPower);
        }
    }

    private void OnDeviceAttachedCallback(bool isAttached)
    {
        
    }

    /// <summary>
    /// true means save power: input off, repeats cancelled, the user's brightness saved, then
    /// everything dimmed. false restores normal mode and ramps brightness back up to the saved
    /// brightness, when one was saved.
    /// </summary>
    private void OnLightSensorCallback(bool isSavingPower)
    {
        // Input is off exactly while power is being saved.
        EnableInput = !isSavingPower;
        
        if (isSavingPower)
        {
            CancelInvoke();
            // Saved before SavePowerPattern sets brightness to 0, so the stored value is the
            // user's own setting.
            _userBrightness = Services.PublicService.GetBrightnessUser();
            SavePowerPattern();
        }
        else
        {
            RegularPattern();
            if (_userBrightness != null)
            {
                // isSavingPower is false on this path, so the coroutine ramps brightness up from 0
                // to the saved value.
                StartCoroutine(FadeBrightness(isSavingPower));
            }
        }
    }

    /// <summary>
    /// false restores regular mode and the user's brightness and then goes to portrait. If a
    /// firmware upload has just finished, only the status advances to Upgrading.
    /// </summary>
    void OnTrackerCallback(bool isTracker)
    {
        _isTracker = isTracker;
        if (!isTracker)
        {
            /*
            * 1)固件升级：检测固件升级，不取消当前状态
            * 2)返回竖屏
            */
            if (FirewareUpgrade.CurrentUpgradeStatus == UpgradeStatus.Uplaoded)
            {
                FirewareUpgrade.CurrentUpgradeStatus = UpgradeStatus.Upgrading;
            }
            else
            {
                _connectGALVETIX5Way = null;
                RegularPattern();
                if (_userBrightness!=null)
                {
                    // Set in one step, without the fade used by the light sensor path.
                    Services.PublicService.SetBrightnessUser(_userBrightness.Value);
                }
                LandscapeToPortrait();
            }
        }
    }

    private void OnJoystickStatusCallback(bool isConnected)
    {
        // Passes the connection state as the notification's single object argument.
        App.Notifier.SendNotification("InputJoystickConnect", new object[] { isConnected });
    }

    #endregion

    #region 省电模式
    /// <summary>
    /// 逐渐调低、恢复亮度
    /// </summary>
    /// <param name="isDimming"></param>
    /// <returns></returns>
    IEnumerator FadeBrightness(bool isDimming)
    {
        // Moves 2 units per frame. For example, from 0 toward a saved 7 it sets 2, 4, 6, and then
        // 8 is clamped to 7 and the loop stops after four frames.
        int step = 2;
        int brightness = 0;
        bool isChange = true;

        if (isDimming)
        {
            brightness = _userBrightness.Value;
        }

        while (isChange)
        {
            if (!isDimming)
            {
                brightness += step;
                // Overshoot is clamped, so the last value set is exactly the saved brightness.
                if (_userBrightness!=null&& brightness > _userBrightness)
                {
                    brightness = _userBrightness.Value;
                    isChange = false;
                }
            }
            else
            {
                brightness -= step;
                // The floor is 0; from 5 the values set are 3, 1 and then 0.
                if (brightness < 0)
                {
                    brightness = 0;
                    isChange = false;
                }
            }
            Services.PublicService.SetBrightnessUser(brightness);
            yield return 0;
        }

        // After a full dim the save-power state is applied, which also sets brightness to 0.
        if (isDimming)
        {
            SavePowerPattern();
        }
    }
    /// <summary>
    /// 默认状态
    /// </summary>
    void RegularPattern()
    {
        // Reverses SavePowerPattern: back to 60 fps and normal time, recentres the sensor, shows
        // the hidden objects and restores the camera masks.
        Application.targetFrameRate = 60;
        Time.timeScale = 1;

        AlroliaSDK.Unity_ResetSensorOrientation();
        if (SavePowerCallback != null)
        {
            SavePowerCallback(false);
        }
        BFMJVRHeadManager.Instance.CameraCullingMaskDefault();
    }

    void SavePowerPattern()
    {
        if (SavePowerCallback != null)
        {
            SavePowerCallback(true);
        }
        Services.PublicService.SetBrightnessUser(0);
        BFMJVRHeadManager.Instance.CameraCullingMaskNothing();
        // At 1 fps with a timeScale of 0, gameplay is frozen, but Update still runs once per
        // rendered frame.
        Application.targetFrameRate = 1;
        Time.timeScale = 0;
    }


    private void OnApplicationPause(bool isPause)
    {
        if (isPause)
        {
            // Cancels every repeat so a key held at the moment of pausing does not keep firing
            // after resume.
            CancelInvoke();
        }
        else
        {
            // Reads the joystick state again on resume into BFButton's static field.
            BFButton.joystickStatus = Services.PublicService.GetJoystickStatus();
        }
    }
    #endregion
    #region 手柄用户体验上报
    /// <summary>
    /// 上报当前手柄名称
    /// </summary>
    private void JoystickReport()
    {
        // Nothing is sent unless the firmware service flag is on, and the flag is turned off after
        // one report, so each enable produces a single message.
        if (!Services.FirewareService.GetEnableJoystickReport()) return;

        string joystickName =Services.FirewareService.GetJoystickName();
        // With no name there is no report, and the flag stays on for a later frame.
        if (string.IsNullOrEmpty(joystickName))
        {
            return;
        }
        Dictionary<string, string> dic = new Dictionary<string, string>();
        dic.Add("etype", "control");
        dic.Add("ctrlname", joystickName);
        Services.PublicService.ReportMsg(dic);

        Services.FirewareService.SetEnableJoystickReport(false);
    }
    #endregion

    #region 辅助字断、操作
    static GALVETIXInputManager _instance;

    /// <summary>
    /// Falls back to a scene search when Awake has not yet set the instance.
    /// </summary>
    public static GALVETIXInputManager Instance
    {
		get 
        {
			if (null == _instance) 
            {
				_instance = GameObject.FindObjectOfType<GALVETIXInputManager>();
			}
			
			return _instance;
		}
	}

    /// <summary>
    /// Back-button gate: false from an accepted back press until BackClickCor finishes.
    /// </summary>
    bool _canClickBackBtn = true;
    float _backDuration = 0.3f;
    #endregion

    /// <summary>
    /// Set to 1 only in the frame Escape is pressed; the next frame resets it and skips the
    /// back-button check.
    /// </summary>
    private int curEscFrameCount = 0;


}
