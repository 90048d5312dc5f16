// Stands in for the Unity engine: UnityEngine.UI.VerticalLayoutGroup.
namespace UnityEngine.UI
{
    /// <summary>
    /// Lays out its children in a column.
    /// </summary>
    public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup
    {
    }
}
