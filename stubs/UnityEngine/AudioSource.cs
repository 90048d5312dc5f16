// Stands in for the Unity engine: UnityEngine.AudioSource, a holder of what plays.
namespace UnityEngine
{
    /// <summary>
    /// Plays a clip: here it only remembers whether it is playing.
    /// </summary>
    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = clip != null;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }
}
