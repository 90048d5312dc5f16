// Stands in for the Unity engine: UnityEngine.RuntimePlatform.
namespace UnityEngine
{
    /// <summary>
    /// The platform the program runs on.
    /// </summary>
    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13
    }
}
