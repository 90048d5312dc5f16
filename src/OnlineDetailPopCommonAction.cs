/*
 * Opens the description pop-up when "OpenOnlineDespDetailPopView" arrives, passing on the
 * notification's two strings and its callback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Horizon;

public class OnlineDetailPopCommonAction : BaseViewAction
{
    public override void HandleNotification(NotificationData notification)
    {
        switch (notification.Name)
        {
            case "OpenOnlineDespDetailPopView":
                if (notification.IsDataNullOrEmpty())
                {
                    return;
                }
                // Data[0] is the title and Data[1] the text, both cast to string so other types
                // throw; fewer than two items only logs an error.
                if (notification.Data.Length < 2)
                {
                    Debug.LogError("Parameter need length more than 2");
                }
                else
                {
                    ViewInfo viewInfo = App.UIMgr.OpenPopup("OnlineDespDetailPopView");
                    OnlineDespDetailPopView popView = viewInfo.viewPanel.GetComponent<OnlineDespDetailPopView>();
                    // Init must come before SetParameters so the text fields are found.
                    popView.Init();
                    popView.SetParameters((string)notification.Data[0], (string)notification.Data[1], notification.Callback, true);
                }

                break;
        }
    }

    public override List<string> ListNotificationString()
    {
        return new List<string>(){"OpenOnlineDespDetailPopView"};
    }
}
