// Stands in for the Unity engine: UnityEngine.TextAsset, a text or binary file of the resources.
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// A file's bytes, and its text read as UTF-8.
    /// </summary>
    public class TextAsset : Object
    {
        private readonly byte[] _bytes;

        public TextAsset() : this(new byte[0])
        {
        }

        public TextAsset(string text) : this(Encoding.UTF8.GetBytes(text ?? ""))
        {
        }

        internal TextAsset(byte[] bytes)
        {
            _bytes = bytes;
        }

        public string text
        {
            get
            {
                int start = _bytes.Length >= 3 && _bytes[0] == 0xEF && _bytes[1] == 0xBB && _bytes[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(_bytes, start, _bytes.Length - start);
            }
        }

        public byte[] bytes
        {
            get { return _bytes; }
        }

        public override string ToString()
        {
            return text;
        }
    }
}
