// Stands in for the Unity engine: UnityEngine.GUI, the immediate-mode GUI (draws nothing here).
namespace UnityEngine
{
    /// <summary>
    /// The immediate-mode GUI: the colour is kept, labels are not drawn.
    /// </summary>
    public class GUI
    {
        private static Color _color = Color.white;

        public static Color color
        {
            get { return _color; }
            set { _color = value; }
        }

        public static void Label(Rect position, string text)
        {
        }
    }
}
