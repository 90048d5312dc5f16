// Stands in for the Unity engine: UnityEngine.AudioListener.
namespace UnityEngine
{
    /// <summary>
    /// The ears of the scene; nothing here.
    /// </summary>
    public sealed class AudioListener : Behaviour
    {
    }
}
