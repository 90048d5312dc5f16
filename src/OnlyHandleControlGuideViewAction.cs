/*
 * Action for OnlyHandleControlGuideView whose list of subscribed names is empty;
 * HandleNotification recognises "OpenOnlyJoyStickAlertView" but takes no action for it.
 */
using System.Collections.Generic;
using Horizon;
using DorvaRo;

public class OnlyHandleControlGuideViewAction : BaseViewAction
{
    public OnlyHandleControlGuideViewAction()
        : base()
    {

    }

    public override void HandleNotification(NotificationData notification)
    {
        switch (notification.Name)
        {
            case "OpenOnlyJoyStickAlertView":  
                break;

        }
    }

    public override List<string> ListNotificationString()
    {
        List<string> list = new List<string>();

        return list;
    }
}
