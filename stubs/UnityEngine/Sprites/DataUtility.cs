// Stands in for the Unity engine: UnityEngine.Sprites.DataUtility. The program only imports the
// namespace, so the class is empty.
namespace UnityEngine.Sprites
{
    /// <summary>
    /// Facts about sprites; none are asked for.
    /// </summary>
    public sealed class DataUtility
    {
    }
}
