// Stands in for the Unity engine: UnityEngine.WaitForEndOfFrame.
namespace UnityEngine
{
    /// <summary>
    /// Yielded by a coroutine to resume at the end of the frame, after LateUpdate.
    /// </summary>
    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }
}
