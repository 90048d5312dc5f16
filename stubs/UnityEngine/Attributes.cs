// Stands in for the Unity engine: the attributes scripts put on their classes and fields.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Marks a private field as saved with the object (copied by Instantiate). No AttributeUsage
    /// limit: the program puts it on classes too.
    /// </summary>
    public sealed class SerializeField : Attribute
    {
    }

    /// <summary>
    /// Hides a field from the editor; nothing else.
    /// </summary>
    public sealed class HideInInspector : Attribute
    {
    }

    /// <summary>
    /// Runs a script in the editor; nothing here.
    /// </summary>
    public sealed class ExecuteInEditMode : Attribute
    {
    }
}
