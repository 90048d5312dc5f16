// Stands in for the Unity engine: UnityEngine.UI.Image, a holder of the sprite shown.
namespace UnityEngine.UI
{
    /// <summary>
    /// A sprite on the UI, with its fill amount.
    /// </summary>
    public class Image : MaskableGraphic
    {
        public enum Type
        {
            Simple = 0,
            Sliced = 1,
            Tiled = 2,
            Filled = 3
        }

        private Sprite _sprite;
        private Type _type = Type.Simple;
        private float _fillAmount = 1f;

        public Sprite sprite
        {
            get { return _sprite; }
            set { _sprite = value; }
        }


        public Type type
        {
            get { return _type; }
            set { _type = value; }
        }

        public float fillAmount
        {
            get { return _fillAmount; }
            set { _fillAmount = Mathf.Clamp01(value); }
        }


        public override Texture mainTexture
        {
            get { return _sprite == null ? null : _sprite.texture; }
        }
    }
}
