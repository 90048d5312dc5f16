/*
 * Routes controller input notifications to the brightness and volume pop-up, and handles joystick
 * connect and disconnect prompts. Up and down inputs open the pop-up through OpenPopVolumeView,
 * then step the level on the view. They pick volume when a picture, video or panorama player view
 * is showing and brightness otherwise; left, right and C-down close the pop-up. Joystick events
 * compare the connection state with the platform control mode, switch the input manager between
 * modes 0 and 1, and show one-time prompts remembered under PlayerPrefsProxy keys. For connect
 * events, notification.Callback runs at once when no prompt is opened, and otherwise from the
 * prompt's handler.
 */
using System.Collections.Generic;
using UnityEngine;
using Services;
using Horizon;

public enum PopViewType
{
    Null,
    Brightness,
    Volume
}

public class GALVETIXInputViewAction : BaseViewAction
{
    protected GALVETIXInputView _view;
    protected PopViewType _oldPopViewType;
    /// <summary>
    /// Player views during which up and down adjust volume and the first-connect joystick hint is
    /// not shown.
    /// </summary>
    protected string[] _filterViews = {"PicturePlayView", "VideoPlayView", "PanoramaVideoPlayView" };
    /// <summary>
    /// Text of the one-button hint shown on the first joystick connection in mode 0.
    /// </summary>
    protected string _hint = "当头控小圆点对准目标对象时, 可以直接按下手柄上的确认键进行选择";
    
    public override void HandleNotification(NotificationData notification)
    {
        switch (notification.Name)
        {
            case "OpenGALVETIXInputView":
                // Opened with PopViewType.Null, which shows neither panel.
                OpenPopVolumeView();
                break;

            case "CloseGALVETIXInputView":
                ClosePopView();
                break;

            case "InputVolumeUp":
                // Opening first makes sure _view is found and set up from the system value before
                // it is stepped.
                OpenPopVolumeView(PopViewType.Volume);
                _view.AddVolume();
                break;
            case "InputVolumeDown":
                OpenPopVolumeView(PopViewType.Volume);
                _view.ReduceVolume();
                break;

            case "UpdateGALVETIXInputVolume":
                _view.UpdateVolume();
                break;

            case "InputUp":
                // Up and down do nothing unless brightness control is enabled; inside a player
                // view they act as the volume keys.
                if (GALVETIXInputManager.Instance.EnableBrightness)
                {
                    if (GetPopViewType() == PopViewType.Volume)
                    {
                        goto case "InputVolumeUp";
                    }
                    OpenPopVolumeView(PopViewType.Brightness);
                    _view.AddBrightness();
                }
                break;
            case "InputDown":
                if (GALVETIXInputManager.Instance.EnableBrightness)
                {
                    if (GetPopViewType() == PopViewType.Volume)
                    {
                        goto case "InputVolumeDown";
                    }
                    OpenPopVolumeView(PopViewType.Brightness);
                    _view.ReduceBrightness();
                }
                break;
            case "InputLeft":
            case "InputRight":
                goto case "CloseGALVETIXInputView";

            case "InputCDown":
                if (_view == null)
                {
                    return;
                }
                if (_view.gameObject.activeSelf)
                {
                    // Callback(true) is passed only when the pop-up was showing, and the pop-up is
                    // then closed; otherwise no callback is made.
                    notification.Callback(true);
                    goto case "CloseGALVETIXInputView";
                }
                break;

            case "InputJoystickConnect":
                // Ignored while GALVETIXViewManager reports IsPopViewFireware.
                if (GALVETIXViewManager.Instance.IsPopViewFireware)
                {
                    return;
                }
                bool isOk = true;
                bool isConnect = false;
                // Without data the connection state is read from the platform; otherwise Data[0]
                // carries it as a bool.
                if (notification.Data == null)
                {
                    isConnect = PublicService.GetJoystickStatus();
                }
                else
                {
                    isConnect = (bool)((object[])notification.Data)[0];
                }
                int mode = PublicService.GetControlMode();
                Debug.Log("controlMode[" + mode + "]status[" + isConnect + "]hasKey[" + PlayerPrefsProxy.HasKey("OnlyJoystickControlMode") + "]OnlyGameHandle[" + GALVETIXInputManager.Instance.OnlyGameHandle + "]");
                // Mode 0: the input manager is set to mode 0 and, on the first connection outside
                // a player view, the hint is shown.
                if (mode == 0)
                {
                    GALVETIXInputManager.Instance.ChangeControlMode(0);
                    if (!PlayerPrefsProxy.HasKey("InputJoystickConnect") && isConnect && EnableShowView())
                    {
                        isOk = false;
                        // While the hint is up, IsPopViewJoystick and EnableOnlyInputOK are set;
                        // the OK handler clears both, saves the key and runs the callback.
                        GALVETIXViewManager.Instance.IsPopViewJoystick = true;
                        GALVETIXInputManager.Instance.EnableOnlyInputOK = true;
                        App.UIMgr.ShowConfirmationOkCancel(string.Empty, _hint, false, BasePopupView.PopupView_Type.OK, "确定", string.Empty, (button, data) =>
                        {
                            switch (button)
                            {
                                case BasePopupView.CALLBACK_BUTTON.BUTTON_CANCEL_OK:
                                    PlayerPrefsProxy.SetBool("InputJoystickConnect", true);
                                    GALVETIXInputManager.Instance.EnableOnlyInputOK = false;
                                    GALVETIXViewManager.Instance.IsPopViewJoystick = false;
                                    if (notification.Callback != null)
                                    {
                                        notification.Callback(null);
                                    }
                                    break;
                                default:
                                    break;
                            }
                        }, true, 5);
                    }
                    // isOk is still true when no hint was shown, so the callback runs here instead
                    // of from the OK handler.
                    if (isOk && notification.Callback != null)
                    {
                        notification.Callback(null);
                    }
                }
                else
                {
                    // Other modes: a connection switches to mode 1 and shows the handle-only
                    // reminder the first time, saving the key as it opens.
                    if (isConnect)
                    {
                        GALVETIXInputManager.Instance.ChangeControlMode(1);
                        if (!PlayerPrefsProxy.HasKey("OnlyJoystickControlMode"))
                        {
                            isOk = false;
                            ViewInfo viewInfo = App.UIMgr.OpenPopup("OnlyHandleControlRemindView", null, false, false);
                            PlayerPrefsProxy.SetBool("OnlyJoystickControlMode", true);
                            // The callback is attached to the reminder's handler; with no viewInfo
                            // it is not called.
                            if (viewInfo != null)
                            {
                                OnlyHandleControlGuideView view = viewInfo.viewPanel.GetComponent<OnlyHandleControlGuideView>();
                                view.SetParam(() =>
                                {
                                    if (notification.Callback != null)
                                    {
                                        notification.Callback(null);
                                    }
                                });
                            }
                        }
                    }
                    else
                    {
                        // Disconnected while the platform is in mode 1: both the input manager and
                        // the platform fall back to mode 0 and the disconnect reminder is shown.
                        if (PublicService.GetControlMode() == 1)
                        {
                            isOk = false;
                            ViewInfo viewInfo = App.UIMgr.OpenPopup("DisConnectHandleRemindView", null, false, false);
                            GALVETIXInputManager.Instance.ChangeControlMode(0);
                            Services.PublicService.SetControlMode(0);
                            if (viewInfo != null)
                            {
                                DisconnectHandleAlertView view = viewInfo.viewPanel.GetComponent<DisconnectHandleAlertView>();
                                view.SetParam(() =>
                                {
                                    if (notification.Callback != null)
                                    {
                                        notification.Callback(null);
                                    }
                                });
                            }
                        }
                    }
                    if (isOk && notification.Callback != null)
                    {
                        notification.Callback(null);
                    }
                }
                break;
            case "InputJoystickDisconnect":
                Debug.LogError("InputJoystickDisconnect[" + Services.PublicService.GetControlMode() + "]");
                // Same fallback as a disconnect seen through InputJoystickConnect; in other modes
                // nothing happens and no callback runs.
                if (Services.PublicService.GetControlMode() == 1)
                {
                    ViewInfo viewInfo = App.UIMgr.OpenPopup("DisConnectHandleRemindView", null, false, false);
                    GALVETIXInputManager.Instance.ChangeControlMode(0);
                    Services.PublicService.SetControlMode(0);
                    if (viewInfo != null)
                    {
                        DisconnectHandleAlertView view = viewInfo.viewPanel.GetComponent<DisconnectHandleAlertView>();
                        view.SetParam(() =>
                        {
                            if (notification.Callback != null)
                            {
                                notification.Callback(null);
                            }
                        });
                    }
                }
                break;
        }
    }

    public override List<string> ListNotificationString()
    {
        return new List<string>() {
            "OpenGALVETIXInputView",
            "CloseGALVETIXInputView",
            "InputVolumeUp",
            "InputVolumeDown",
            "InputUp",
            "InputDown",
            "InputLeft",
            "InputRight",
            "InputCDown",
            "UpdateGALVETIXInputVolume",
            "InputJoystickConnect",
            "InputJoystickDisconnect"
        };
    }

    /// <summary>
    /// Finds and opens the pop-up under the head object, or under the Alrolia VR head when only the
    /// game handle is used. If it is already open, it is rebuilt only when the type changed. The
    /// head cursor is disabled while it shows.
    /// </summary>
    protected void OpenPopVolumeView(PopViewType type = PopViewType.Null)
    {
        // The cursor is disabled on every call, even when the view is already open; ClosePopView
        // enables it again.
        CenterCross.IsEnable = false;
        if (_view == null || (_view != null &&  !_view.gameObject.activeInHierarchy))
        {
            _oldPopViewType = type;
            if (CenterCross.Instance != null)
            {
                if (!GALVETIXInputManager.Instance.OnlyGameHandle)
                {
                    Transform head = CenterCross.Instance.GetHead();
                    _view = head.FindChild("GALVETIXInputView").GetComponent<GALVETIXInputView>();
                }
                else
                {
                    AlroliaVRHead alroliaVrHead = BFMJVRHeadManager.Instance.BFMJVRHead;
                    _view = alroliaVrHead.transform.Find("InputCanvas/GALVETIXInputView").GetComponent<GALVETIXInputView>();
                }
            }
            else
            {
                // Without a CenterCross instance nothing is opened, although the cursor stays
                // disabled.
                return;
            }
            // Falls back to ViewComponent when the lookup gave no component.
            if (_view == null && ViewComponent != null)
            {
                _view = (GALVETIXInputView)ViewComponent;
            }
            // Activating the view runs its OnEnable, which starts the auto-hide timer, before
            // InitView builds the row.
            _view.gameObject.SetActive(true); 
            _view.InitView(type);
        }
        else if (_oldPopViewType != type)
        {
            _oldPopViewType = type;
            // Same view with a new type is rebuilt without activating it again; InitView's
            // ChangePower still zeroes the countdown.
            _view.InitView(type);
        }
    }

    protected void ClosePopView()
    {
        CenterCross.IsEnable = true;
        if (_view != null)
        {
            _view.gameObject.SetActive(false);
        }
    }
    
    /// <summary>
    /// Volume when any filtered player view is showing, brightness otherwise.
    /// </summary>
    PopViewType GetPopViewType()
    {
        for (int i = 0; i < _filterViews.Length; i++)
        {
            if (App.UIMgr.IsViewShow(_filterViews[i]))
            {
                return PopViewType.Volume;
            }
        }

        return PopViewType.Brightness;
    }

    /// <summary>
    /// False when any filtered player view is showing, the same test that makes GetPopViewType
    /// return Volume.
    /// </summary>
    protected bool EnableShowView()
    {
        for (int i = 0; i < _filterViews.Length; i++)
        {
            if (App.UIMgr.IsViewShow(_filterViews[i]))
            {
                return false;
            }
        }
        return true;
    }
}
