// Stands in for the Unity engine: UnityEngine.TextMesh, a holder of 3D text.
namespace UnityEngine
{
    /// <summary>
    /// Text shown in the 3D scene.
    /// </summary>
    public sealed class TextMesh : Component
    {
        private string _text = "";

        public string text
        {
            get { return _text; }
            set { _text = value; }
        }

        public Color color { get; set; }

        public int fontSize { get; set; }
    }
}
