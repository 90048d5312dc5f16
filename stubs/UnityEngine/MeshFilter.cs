// Stands in for the Unity engine: UnityEngine.MeshFilter.
namespace UnityEngine
{
    /// <summary>
    /// Holds the mesh a renderer draws; here nothing.
    /// </summary>
    public sealed class MeshFilter : Component
    {
    }
}
