// Stands in for the Unity engine: UnityEngine.Sprite.
namespace UnityEngine
{
    /// <summary>
    /// A part of a texture shown by an Image.
    /// </summary>
    public sealed class Sprite : Object
    {
        private Texture2D _texture;
        private Rect _rect;

        public Texture2D texture
        {
            get { return _texture; }
        }

        public Rect rect
        {
            get { return _rect; }
        }

        public Vector2 pivot { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            Sprite s = new Sprite();
            s._texture = texture;
            s._rect = rect;
            s.pivot = pivot;
            s.name = texture == null ? "" : texture.name;
            return s;
        }
    }
}
