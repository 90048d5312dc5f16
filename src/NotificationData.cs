using System;

/// <summary>
/// One notification as the actions receive it. Data is the sender's argument array, or null when
/// nothing was sent with it; Callback is the sender's answer hook, or null.
/// </summary>
public class NotificationData
{
    public string Name { get; set; }
    public object[] Data { get; set; }
    public Action<object> Callback { get; set; }

    public NotificationData(string name, object[] data, Action<object> callback)
    {
        Name = name;
        Data = data;
        Callback = callback;
    }

    /// <summary>
    /// True when no argument was sent, or the first argument is null.
    /// </summary>
    public bool IsDataNullOrEmpty()
    {
        if (Data == null || Data.Length == 0 || Data[0] == null)
        {
            return true;
        }
        return false;
    }
}
