/*
 * Shows at most one OK-only network error dialog at a time and limits input to OK while that
 * dialog is up.
 */
using Horizon;
using System.Collections.Generic;
using UnityEngine;

public class NetErrorViewAction : BaseViewAction
{
    public GameObject _viewObj;

    public override void HandleNotification(NotificationData notification)
    {
        switch (notification.Name)
        {
            case "OpenNetErrorViewAction":
                // A dialog that is still active is moved to the front instead of a second one
                // being opened.
                if (_viewObj != null && _viewObj.activeInHierarchy)
                {
                    _viewObj.transform.SetAsLastSibling();
                    break;
                }

                GALVETIXInputManager.Instance.EnableOnlyInputOK = true;
                // The OK callback ends the OK-only input mode that was set just above.
                _viewObj = App.UIMgr.ShowConfirmationOkCancel(string.Empty, "当前网络不可用，请检查你的手机设置！", false, BasePopupView.PopupView_Type.OK, "确定", string.Empty, (BasePopupView.CALLBACK_BUTTON type, object obj) => { 
                    GALVETIXInputManager.Instance.EnableOnlyInputOK = false; 
                });

                break;
        }
    }

    public override List<string> ListNotificationString()
    {
        return new List<string> { "OpenNetErrorViewAction" };
    }
}
