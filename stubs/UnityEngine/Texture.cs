// Stands in for the Unity engine: UnityEngine.Texture.
namespace UnityEngine
{
    /// <summary>
    /// A picture: its size only.
    /// </summary>
    public class Texture : Object
    {
        internal int _width;
        internal int _height;

        public virtual int width
        {
            get { return _width; }
            set { _width = value; }
        }

        public virtual int height
        {
            get { return _height; }
            set { _height = value; }
        }
    }
}
