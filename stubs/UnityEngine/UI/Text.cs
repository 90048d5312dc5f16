// Stands in for the Unity engine: UnityEngine.UI.Text, a holder of the text shown.
namespace UnityEngine.UI
{
    /// <summary>
    /// Text on the UI: the string and how it is set.
    /// </summary>
    public class Text : MaskableGraphic
    {
        private string _text = "";
        private int _fontSize = 14;
        private TextAnchor _alignment = TextAnchor.UpperLeft;

        public virtual string text
        {
            get { return _text; }
            set { _text = value ?? ""; }
        }

        public int fontSize
        {
            get { return _fontSize; }
            set { _fontSize = value; }
        }

        public TextAnchor alignment
        {
            get { return _alignment; }
            set { _alignment = value; }
        }
    }
}
