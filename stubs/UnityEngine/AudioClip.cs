// Stands in for the Unity engine: UnityEngine.AudioClip.
namespace UnityEngine
{
    /// <summary>
    /// A sound: its length only.
    /// </summary>
    public sealed class AudioClip : Object
    {
        public float length { get; internal set; }
    }
}
