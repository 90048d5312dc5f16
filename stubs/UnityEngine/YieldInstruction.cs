// Stands in for the Unity engine: UnityEngine.YieldInstruction, the base of what a coroutine waits on.
namespace UnityEngine
{
    /// <summary>
    /// Something a coroutine can yield to wait on.
    /// </summary>
    public class YieldInstruction
    {
    }
}
