// Stands in for the Unity engine: UnityEngine.GL, the low-level graphics calls (nothing here).
namespace UnityEngine
{
    /// <summary>
    /// Sends events to native render plug-ins; there are none.
    /// </summary>
    public sealed class GL
    {
        public static void IssuePluginEvent(int eventID)
        {
        }
    }
}
