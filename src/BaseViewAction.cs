using System.Collections.Generic;

/// <summary>
/// The behaviour behind a view. One instance of each action lives for the whole run and receives
/// the notifications it lists; ViewComponent is the view that registered it last.
/// </summary>
public abstract class BaseViewAction
{
    public object ViewComponent { get; set; }

    public virtual void HandleNotification(NotificationData notification)
    {
    }

    public virtual List<string> ListNotificationString()
    {
        return new List<string>();
    }
}
