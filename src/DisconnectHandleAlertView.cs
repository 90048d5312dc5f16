/*
 * Popup that dims the scene while open and restores brightness on close. Its CancelBtn first
 * closes the popup and then runs the callback given to SetParam, if there is one.
 */
using UnityEngine;
using UnityEngine.UI;
using Horizon;
using DorvaRo;

public class DisconnectHandleAlertView : BaseView
{
    private Action closeCallback;
    public DisconnectHandleAlertView() : base() { }
    public override void ViewBind()
    {
        base.ViewBind();
        RegisterAction(typeof(DisconnectHandleALertViewAction).Name);
    }



    public override void OnOpen()
    {
        base.OnOpen();

        GraphicController.instance.TurnDark();

        SetBtnClickMethod("CancelBtn", gameObject, delegate
        {
            App.UIMgr.ClosePopup();
            if (closeCallback != null)
            {
                closeCallback();
            }
        }
        );

    }

    /// <summary>
    /// Only the latest callback is kept; pass one before the button is pressed for it to run.
    /// </summary>
    public void SetParam(Action callback)
    {
        closeCallback = callback;
    }


    public override void OnClose()
    {
        base.OnClose();
        GraphicController.instance.TurnBright();
    }
}
