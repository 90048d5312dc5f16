/*
 * Extends NotificationManager so that Init also creates a UIActionRegister, registers its view
 * actions and exposes it read-only.
 */
using UnityEngine;

public class NotificationCenter : NotificationManager
{
    UIActionRegister _uiRegister;
    public UIActionRegister UIRegister   //只读
    {
        get { return _uiRegister; }
    }

    public override void Init()
    {
        base.Init();
        _uiRegister = new UIActionRegister();
        _uiRegister.RegisterViewActions();
    }
}
