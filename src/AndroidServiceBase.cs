using UnityEngine;

/// <summary>
/// Base of the Android services: each one talks to one Java class of the device through its
/// static methods.
/// </summary>
public abstract class AndroidServiceBase
{
    /// <summary>
    /// The service's Java class.
    /// </summary>
    protected AndroidJavaClass JavaObject { get; private set; }

    /// <summary>
    /// Binds the service to the Java class of that name.
    /// </summary>
    /// <param name="javaClassName">Java类全名</param>
    protected AndroidServiceBase(string javaClassName)
    {
        JavaObject = new AndroidJavaClass(javaClassName);
    }
}
