/*
 * Controls the firmware upgrade flow in the UI. A hint dialog, chosen by firmware type and by
 * whether the upgrade is forced, asks the user to upgrade unless one of three player views is
 * showing. Accepting starts the upgrade and turns input off. Progress notifications open the
 * progress pop-up, start its polling and push each value to it. Closing turns input back on and
 * shows a failure dialog when the result is false. While a dialog is up, input is limited to OK
 * until a button is pressed.
 */
using DorvaRo;
using Horizon;
using System.Collections.Generic;

public class PopFirewareUpdateViewAction : BaseViewAction
{
    /// <summary>
    /// Forced hints show an OK button only; unforced hints show OK and Cancel.
    /// </summary>
    private const string _mcuForceUpgradeHint = "检测到新的头戴设备固件版本（传感器设备）立即升级";
    private const string _bleForceUpgradeHint = "检测到新的头戴设备固件版本（输入设备）立即升级";
    private const string _mcuUnforceUpgradeHint = "检测到新的头戴设备固件版本（传感器设备）是否升级？";
    private const string _bleUnforceUpgradeHint = "检测到新的头戴设备固件版本（输入设备）是否升级？";

    /// <summary>
    /// Taken from ViewComponent at the start of each notification until it is found.
    /// </summary>
    PopFirewareUpdateView _view;

    /// <summary>
    /// While any of these views is shown, the upgrade hint is not offered.
    /// </summary>
    private string[] _filterViews = new string[] { "PicturePlayView", "VideoPlayView", "PanoramaVideoPlayView" };

    public override void HandleNotification(NotificationData notification)
    {
        if (_view == null)
        {
            _view = (PopFirewareUpdateView)ViewComponent;
        }

        switch (notification.Name)
        {
            case "OpenPopFirewareUpdateView":
                // Opens the pop-up only if it is not already on screen, so repeated requests do
                // not stack pop-ups.
                if (!App.UIMgr.IsViewShow("PopFirewareUpdateView"))
                {
                    App.UIMgr.OpenPopup("PopFirewareUpdateView");
                }
             break;

            case "ClosePopFirewareUpdateView":
                // Gives back the input that was turned off when the upgrade was accepted, before
                // the pop-up closes.
                GALVETIXInputManager.Instance.EnableInput = true;
                // Data[0] must be a boxed bool; false means the upgrade failed.
                bool result = (bool)notification.Data[0];
                App.UIMgr.ClosePopup();
                if (!result)
                {
                    ShowUpgradeFailedHint();
                }
                break;

            case "FirewareUpgradeResultHintView":
                ShowUpgradeFailedHint();
                break;

            case "OpenFirewareUpdateHintView":
                // Returns before reading the data, so a suppressed hint is dropped and not shown
                // later.
                if (!GetUpgradeCondition()) return;

                // Both values arrive as boxed ints and are unboxed before the cast to the enums;
                // any other boxed type throws.
                var firewareType = (FirewareType)(int)notification.Data[0];
                var hintType = (FirewareUpgradeMode)(int)notification.Data[1];
                // Combinations not matched below keep OK_CANCEL with empty text.
                BasePopupView.PopupView_Type viewType = BasePopupView.PopupView_Type.OK_CANCEL;
                string content = string.Empty;

                switch (firewareType)
                {
                    case FirewareType.MCU:
                        if (hintType == FirewareUpgradeMode.Forced)
                        {
                            content = _mcuForceUpgradeHint;
                            viewType = BasePopupView.PopupView_Type.OK;
                        }
                        else if (hintType == FirewareUpgradeMode.Unforced)
                        {
                            content = _mcuUnforceUpgradeHint;
                            viewType = BasePopupView.PopupView_Type.OK_CANCEL;
                        }
                        break;

                    case FirewareType.BLE:
                        if (hintType == FirewareUpgradeMode.Forced)
                        {
                            content = _bleForceUpgradeHint;
                            viewType = BasePopupView.PopupView_Type.OK;
                        }
                        else if (hintType == FirewareUpgradeMode.Unforced)
                        {
                            content = _bleUnforceUpgradeHint;
                            viewType = BasePopupView.PopupView_Type.OK_CANCEL;
                        }
                        break;

                    default:
                        break;
                }

                // Limits input to OK while the dialog is open; each handled button below clears it
                // again.
                GALVETIXInputManager.Instance.EnableOnlyInputOK = true;
                App.UIMgr.ShowConfirmationOkCancel("", content, false, viewType, "确定", "", (BasePopupView.CALLBACK_BUTTON type, object obj) =>
                {
                    switch (type)
                    {
                        case BasePopupView.CALLBACK_BUTTON.OK:
                        case BasePopupView.CALLBACK_BUTTON.BUTTON_CANCEL_OK:
                            // Both OK results start the upgrade for the type chosen above and turn
                            // input off entirely; ClosePopFirewareUpdateView turns it back on.
                            Services.FirewareService.UpdateFireware(true, firewareType);
                            GALVETIXInputManager.Instance.EnableInput = false;
                            GALVETIXInputManager.Instance.EnableOnlyInputOK = false;
                            break;

                        case BasePopupView.CALLBACK_BUTTON.CANCEL:
                            // Cancel records the version, starts no upgrade and gives back all
                            // input.
                            Services.FirewareService.RecordFirewareVersion();
                            GALVETIXInputManager.Instance.EnableOnlyInputOK = false;
                            break;

                        default:
                            break;
                    }
                }, -80);

                break;

            case "PostFirewareUpdateProgress":
                // The first progress value opens the pop-up and starts polling; later values only
                // update the text.
                if (!App.UIMgr.IsViewShow("PopFirewareUpdateView"))
                {
                    App.UIMgr.OpenPopup("PopFirewareUpdateView");
                    if (_view == null)
                    {
                        _view = (PopFirewareUpdateView)ViewComponent;
                    }

                    if (_view != null)
                    {
                        _view.StartGettingProgress();
                    }
                }

                // Data[1] must be a boxed float; Data[0] is not read here.
                float progress = (float)notification.Data[1];
                if (_view != null)
                {
                    _view.UpdateProgress(progress);
                }
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Shown after a failed upgrade; input stays limited to OK until any button closes the dialog.
    /// </summary>
    private void ShowUpgradeFailedHint()
    {
        GALVETIXInputManager.Instance.EnableOnlyInputOK = true;
        App.UIMgr.ShowConfirmationOkCancel("", "升级失败，固件已自动恢复到之前版本！", false, BasePopupView.PopupView_Type.OK, "确定", "", (BasePopupView.CALLBACK_BUTTON type, object obj) =>
        {
            GALVETIXInputManager.Instance.EnableOnlyInputOK = false;
        }, -80);
    }

    public override List<string> ListNotificationString()
    {
        return new List<string> { "OpenPopFirewareUpdateView", "ClosePopFirewareUpdateView", "OpenFirewareUpdateHintView", "PostFirewareUpdateProgress", "FirewareUpgradeResultHintView" };
    }

    /// <summary>
    /// Returns false as soon as one listed view is shown, and true if none is.
    /// </summary>
    bool GetUpgradeCondition()
    {
        foreach (var viewName in _filterViews)
        {
            if (App.UIMgr.IsViewShow(viewName))
            {
                return false;
            }
        }

        return true;
    }
}
