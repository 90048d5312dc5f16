using System;
using System.Collections.Generic;

/// <summary>
/// Routes notifications by name to the actions that list the name. Actions are called in the
/// order they were registered; one sent while another is handled is delivered at once.
/// </summary>
public class NotificationManager
{
    private Dictionary<string, List<BaseViewAction>> _observers;

    public virtual void Init()
    {
        _observers = new Dictionary<string, List<BaseViewAction>>();
    }

    /// <summary>
    /// Adds the action under every name its ListNotificationString gives.
    /// </summary>
    public void RegisterAction(BaseViewAction action)
    {
        List<string> names = action.ListNotificationString();
        if (names == null)
        {
            return;
        }
        foreach (string name in names)
        {
            List<BaseViewAction> list;
            if (!_observers.TryGetValue(name, out list))
            {
                list = new List<BaseViewAction>();
                _observers.Add(name, list);
            }
            if (!list.Contains(action))
            {
                list.Add(action);
            }
        }
    }

    public void SendNotification(string name, params object[] args)
    {
        SendNotification(name, args, null);
    }

    /// <summary>
    /// An empty argument list arrives as null Data, so handlers can tell "nothing sent". A typed
    /// array (a VO[] …) given as the only argument is one argument, not the argument list.
    /// </summary>
    public void SendNotification(string name, object[] args, Action<object> callback)
    {
        if (args != null && args.GetType() != typeof(object[]))
        {
            args = new object[] { args };
        }
        List<BaseViewAction> list;
        if (_observers == null || !_observers.TryGetValue(name, out list))
        {
            UnityEngine.Debug.LogWarning("notification " + name + " has no action");
            return;
        }
        object[] data = (args == null || args.Length == 0) ? null : args;
        NotificationData notification = new NotificationData(name, data, callback);
        foreach (BaseViewAction action in list.ToArray())
        {
            action.HandleNotification(notification);
        }
    }
}
