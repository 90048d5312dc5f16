// Stands in for the Unity engine: UnityEngine.UI.HorizontalLayoutGroup.
namespace UnityEngine.UI
{
    /// <summary>
    /// Lays out its children in a row.
    /// </summary>
    public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup
    {
    }
}
