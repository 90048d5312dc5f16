using System;
using System.Collections.Generic;
using System.Reflection;

/// <summary>
/// Creates one instance of every view action of the program and registers it with App.Notifier,
/// keyed by its class name so views can bind themselves to it.
/// </summary>
public class UIActionRegister
{
    private Dictionary<string, BaseViewAction> _actions = new Dictionary<string, BaseViewAction>();

    public void RegisterViewActions()
    {
        Type[] types = typeof(BaseViewAction).Assembly.GetTypes();
        Array.Sort(types, (a, b) => string.CompareOrdinal(a.FullName, b.FullName));
        foreach (Type type in types)
        {
            if (type.IsAbstract || !typeof(BaseViewAction).IsAssignableFrom(type) || _actions.ContainsKey(type.Name))
            {
                continue;
            }
            BaseViewAction action = (BaseViewAction)Activator.CreateInstance(type);
            _actions.Add(type.Name, action);
            App.Notifier.RegisterAction(action);
        }
    }

    public BaseViewAction GetAction(string name)
    {
        BaseViewAction action;
        _actions.TryGetValue(name, out action);
        return action;
    }
}
