// Stands in for the Unity engine: UnityEngine.UI.RawImage, a holder of the texture shown.
namespace UnityEngine.UI
{
    /// <summary>
    /// A texture on the UI, with the part of it shown.
    /// </summary>
    public class RawImage : MaskableGraphic
    {
        private Texture _texture;
        private Rect _uvRect = new Rect(0f, 0f, 1f, 1f);

        public Texture texture
        {
            get { return _texture; }
            set { _texture = value; }
        }

        public Rect uvRect
        {
            get { return _uvRect; }
            set { _uvRect = value; }
        }

        public override Texture mainTexture
        {
            get { return _texture; }
        }

        public override void SetNativeSize()
        {
            if (_texture != null && rectTransform != null)
            {
                rectTransform.sizeDelta = new Vector2(_texture.width * _uvRect.width, _texture.height * _uvRect.height);
            }
        }
    }
}
