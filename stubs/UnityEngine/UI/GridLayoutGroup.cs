// Stands in for the Unity engine: UnityEngine.UI.GridLayoutGroup.
namespace UnityEngine.UI
{
    /// <summary>
    /// Lays out its children in a grid of cells.
    /// </summary>
    public class GridLayoutGroup : LayoutGroup
    {
        private Vector2 _cellSize = new Vector2(100f, 100f);
        private Vector2 _spacing = Vector2.zero;

        public Vector2 cellSize
        {
            get { return _cellSize; }
            set { _cellSize = value; }
        }

        public Vector2 spacing
        {
            get { return _spacing; }
            set { _spacing = value; }
        }
    }
}
