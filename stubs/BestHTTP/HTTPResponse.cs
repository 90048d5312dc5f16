// Stands in for the BestHTTP plug-in: HTTPResponse, what the server answered.
using System.Text;
using UnityEngine;

namespace BestHTTP
{
    /// <summary>
    /// The status and the whole body of an answer.
    /// </summary>
    public class HTTPResponse
    {
        private Texture2D _texture;
        private string _text;

        internal HTTPResponse(int statusCode, string message, byte[] data)
        {
            StatusCode = statusCode;
            Message = message;
            Data = data;
        }

        public int StatusCode { get; private set; }

        /// <summary>
        /// The reason phrase of the status line, e.g. "Not Found".
        /// </summary>
        public string Message { get; private set; }

        /// <summary>
        /// True for a 2xx status.
        /// </summary>
        public bool IsSuccess
        {
            get { return StatusCode >= 200 && StatusCode < 300; }
        }

        public byte[] Data { get; private set; }

        /// <summary>
        /// The body read as UTF-8 text.
        /// </summary>
        public string DataAsText
        {
            get
            {
                if (_text == null)
                {
                    _text = Data == null ? string.Empty : Encoding.UTF8.GetString(Data);
                }
                return _text;
            }
        }

        /// <summary>
        /// The body loaded as an image; made once, on the first read, on the main thread.
        /// </summary>
        public Texture2D DataAsTexture2D
        {
            get
            {
                if (_texture == null && Data != null)
                {
                    _texture = new Texture2D(0, 0, TextureFormat.RGB24, false);
                    _texture.LoadImage(Data);
                }
                return _texture;
            }
        }
    }
}
