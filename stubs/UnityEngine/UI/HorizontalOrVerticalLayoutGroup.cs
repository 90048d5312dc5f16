// Stands in for the Unity engine: UnityEngine.UI.HorizontalOrVerticalLayoutGroup.
namespace UnityEngine.UI
{
    /// <summary>
    /// Lays out its children in a row or a column, spacing apart.
    /// </summary>
    public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
    {
        private float _spacing;

        public float spacing
        {
            get { return _spacing; }
            set { _spacing = value; }
        }
    }
}
