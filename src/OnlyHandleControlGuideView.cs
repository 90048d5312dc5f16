/*
 * Guide popup bound to OnlyHandleControlGuideViewAction. Its CancelBtn closes the popup and then
 * invokes the callback stored by SetParam, if one was set; opening and closing otherwise defer to
 * the base view.
 */
using UnityEngine;
using UnityEngine.UI;
using Horizon;
using DorvaRo;

public class OnlyHandleControlGuideView : BaseView
{
    private Action closeCallback;
    public OnlyHandleControlGuideView() : base() { }
    public override void ViewBind()
    {
        base.ViewBind();
        RegisterAction(typeof(OnlyHandleControlGuideViewAction).Name);
    }



    public override void OnOpen()
    {
        base.OnOpen();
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

    public void SetParam(Action callback)
    {
        closeCallback = callback;
    }


    public override void OnClose()
    {
        base.OnClose();
    }
}
