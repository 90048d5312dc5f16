// Stands in for the Unity engine: UnityEngine.WaitForSeconds.
namespace UnityEngine
{
    /// <summary>
    /// Yielded by a coroutine to resume once that many seconds of game time have passed.
    /// </summary>
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float _seconds;

        public WaitForSeconds(float seconds)
        {
            _seconds = seconds;
        }
    }
}
