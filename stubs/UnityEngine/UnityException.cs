// Stands in for the Unity engine: UnityEngine.UnityException.
using System;

namespace UnityEngine
{
    /// <summary>
    /// An error raised by the engine.
    /// </summary>
    public class UnityException : Exception
    {
        public UnityException(string message) : base(message)
        {
        }
    }
}
