// Stands in for the Unity engine: UnityEngine.RenderSettings, kept as set.
namespace UnityEngine
{
    /// <summary>
    /// Scene render settings: the fog flag.
    /// </summary>
    public sealed class RenderSettings : Object
    {
        public static bool fog { get; set; }
    }
}
