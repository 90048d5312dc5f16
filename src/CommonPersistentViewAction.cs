/*
 * Routes notifications to CommonPersistentView: card setup goes to CheckFunction, download
 * refreshes go to Refresh, and app launches go to the game service. The view is taken from
 * ViewComponent on the first notification and reused afterward.
 */
using System.Collections.Generic;
using UnityEngine;

public class CommonPersistentViewAction : BaseViewAction
{
    private CommonPersistentView _view;

    public override void HandleNotification(NotificationData notification)
	{
        if (_view == null)
        {
            _view = (CommonPersistentView)ViewComponent;
        }

		switch(notification.Name)
		{
            case "CheckButtonFunction":
                GameObject itemObj = ((object[])notification.Data)[0] as GameObject;
                CommonListItemVO vo = ((object[])notification.Data)[1] as CommonListItemVO;
                _view.CheckFunction(itemObj, vo);
                break;
            case "RefreshDownloadBtn":
                // Both values must be boxed ints; any other numeric type makes the unboxing cast
                // throw.
                int type = (int)((object[])notification.Data)[0];
                int id = (int)((object[])notification.Data)[1];
                _view.Refresh(type, id);
                break;
            case "StartApp":
                // The package name is read as element 0 of an object array.
                string packageName = ((object[])notification.Data)[0].ToString();
                Services.GameService.StartApplication(packageName);
                break;
            default:
                break;
		}
	}

	public override List<string> ListNotificationString () 
	{
		// The OnlyHandleInput names are subscribed, but here they fall into the default case of
		// HandleNotification and do nothing.
		return new List<string>(){
            "CheckButtonFunction",
            "RefreshDownloadBtn",
            "OnlyHandleInputDown",
            "OnlyHandleInputDownDown",
            "OnlyHandleInputLeft",
            "OnlyHandleInputLeftDown",
            "OnlyHandleInputRight",
            "OnlyHandleInputRightDown",
            "OnlyHandleInputUp",
            "OnlyHandleInputUpDown",
            "StartApp"
        };
	}
}
