// Stands in for the Unity engine: UnityEngine.UI.MaskableGraphic.
namespace UnityEngine.UI
{
    /// <summary>
    /// A graphic that a Mask may clip.
    /// </summary>
    public abstract class MaskableGraphic : Graphic
    {
    }
}
