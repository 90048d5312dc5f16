// Stands in for the Unity engine: UnityEngine.MeshRenderer.
namespace UnityEngine
{
    /// <summary>
    /// Draws a mesh with its material; here a holder only.
    /// </summary>
    public class MeshRenderer : Renderer
    {
    }
}
