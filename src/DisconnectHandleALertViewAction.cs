/*
 * Action paired with DisconnectHandleAlertView; it subscribes to no notification names, and
 * HandleNotification does nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Horizon;
using DorvaRo;

public class DisconnectHandleALertViewAction : BaseViewAction
{
    public DisconnectHandleALertViewAction() : base() { }

    public override void HandleNotification(NotificationData notification)
    {
    }

    public override List<string> ListNotificationString()
    {
        return new List<string>();
    }
}
