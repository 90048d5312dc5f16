// Stands in for the Unity engine: UnityEngine.Texture2D.
using System;

namespace UnityEngine
{
    /// <summary>
    /// A picture known by its size; LoadImage reads the size from a PNG or JPEG header.
    /// No pixels are decoded.
    /// </summary>
    public class Texture2D : Texture
    {
        private static Texture2D _black;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, false)
        {
        }

        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            _width = width;
            _height = height;
        }

        public static Texture2D blackTexture
        {
            get
            {
                if (_black == null)
                {
                    _black = new Texture2D(4, 4);
                    _black.name = "UnityBlack";
                }
                return _black;
            }
        }

        /// <summary>
        /// Takes a PNG or JPEG file; false (and an 8x8 size, as the engine shows a broken image)
        /// when the bytes are neither.
        /// </summary>
        public bool LoadImage(byte[] data)
        {
            int w;
            int h;
            if (data != null && ImageHeader.TryRead(data, out w, out h))
            {
                _width = w;
                _height = h;
                return true;
            }
            _width = 8;
            _height = 8;
            return false;
        }

        public void Apply()
        {
        }

        public IntPtr GetNativeTexturePtr()
        {
            return new IntPtr(GetInstanceID());
        }
    }
}
