// Stands in for the Unity engine: AOT.MonoPInvokeCallbackAttribute, marking native callbacks.
using System;

namespace AOT
{
    /// <summary>
    /// Marks a static method that native code calls back; nothing else.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class MonoPInvokeCallbackAttribute : Attribute
    {
        public MonoPInvokeCallbackAttribute(Type type)
        {
        }
    }
}
