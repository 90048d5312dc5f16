using System.Collections.Generic;
using Horizon;
using DorvaRo;
using UnityEngine;

/// <summary>
/// Opens NoteView when OpenNoteView arrives; the last two OpenView arguments are both false here.
/// </summary>
public class NoteViewAction : BaseViewAction
{
	public override void HandleNotification(NotificationData notification)
	{
		switch(notification.Name)
		{
			case "OpenNoteView":
				App.UIMgr.OpenView("NoteView", null, false, false);
				break;

		}
	}

	public override List<string> ListNotificationString()
	{
		
		return new List<string>
		{
			"OpenNoteView"
		};
	}
}
