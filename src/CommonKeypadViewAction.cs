/*
 * Opens the shared keypad when OpenCommonKeypad arrives. It shows the persistent KeypadView, takes
 * that object's CommonKeypadView component and binds it to the input field and text sent with the
 * notification.
 */
using System.Collections.Generic;
using Horizon;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 键盘处理器
/// </summary>
public class CommonKeypadViewAction : BaseViewAction
{
    private CommonKeypadView _view;

    public CommonKeypadViewAction()
        : base()
    {
    }

    public override void HandleNotification(NotificationData notification)
    {
        if (ViewComponent != null)
        {
            _view = (CommonKeypadView)ViewComponent;
        }

        switch (notification.Name)
        {
            case "OpenCommonKeypad":
                GameObject keypadObject = App.UIMgr.ShowPersistentView("KeypadView");
                _view = keypadObject.GetComponent<CommonKeypadView>();
                // Data must be an object array with an InputField3D at index 0 and a Text at index
                // 1, which is what NoteView sends; any other shape fails the casts.
                _view.SetRegisterInputField((InputField3D)((object[])notification.Data)[0], (Text)((object[])notification.Data)[1]);
                break;
        }
    }

    public override List<string> ListNotificationString()
    {
        return new List<string> { "OpenCommonKeypad" };
    }
}
