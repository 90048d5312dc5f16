/*
 * Opens the picture pop-up for "TopicPop" and passes it the URL list and start index from the
 * notification.
 */
using Horizon;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TopicPopViewAction : BaseViewAction
{
    TopicPopView _view;

    public override void HandleNotification(NotificationData notification)
    {
        switch (notification.Name)
        {
            case "TopicPop":
                App.UIMgr.OpenPopup("TopicPopView");

                if (_view == null)
                {
                    _view = (TopicPopView)ViewComponent;
                }
                // Data[0] is read as a list of strings, and Data[1] must be a boxed int.
                _view.SetContents(notification.Data[0] as List<string>, (int)notification.Data[1]);

                break;

            default:
                break;
        }
    }

    public override System.Collections.Generic.List<string> ListNotificationString()
    {
        return new System.Collections.Generic.List<string>() { "TopicPop" };
    }
}
