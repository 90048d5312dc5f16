// Stands in for the Unity engine: UnityEngine.WWW, a download on HttpClient or from a file.
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    /// <summary>
    /// Fetches a URL (http/https on HttpClient; file:// or a plain path from the disk) on a
    /// background task. isDone turns true when it has finished; then bytes/text/texture, or
    /// error, are there. Nothing of the engine is touched off the main thread: the texture is
    /// made when it is read.
    /// </summary>
    public sealed class WWW : IDisposable
    {
        private static readonly HttpClient _client = new HttpClient();

        private readonly string _url;
        private readonly object _lock = new object();
        private byte[] _bytes;
        private string _error;
        private volatile bool _isDone;
        private float _progress;
        private Texture2D _texture;

        public WWW(string url)
        {
            _url = url;
            Task.Run(new Func<Task>(Fetch));
        }

        public string url
        {
            get { return _url; }
        }

        public bool isDone
        {
            get { return _isDone; }
        }

        public float progress
        {
            get { return _isDone ? 1f : _progress; }
        }

        public string error
        {
            get
            {
                lock (_lock)
                {
                    return _error;
                }
            }
        }

        public byte[] bytes
        {
            get
            {
                lock (_lock)
                {
                    return _bytes ?? new byte[0];
                }
            }
        }

        public string text
        {
            get
            {
                byte[] b = bytes;
                int start = b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(b, start, b.Length - start);
            }
        }

        /// <summary>
        /// The downloaded picture; an 8x8 texture when the bytes are not a PNG or JPEG.
        /// </summary>
        public Texture2D texture
        {
            get
            {
                if (_texture == null)
                {
                    _texture = new Texture2D(2, 2);
                    _texture.name = _url;
                    _texture.LoadImage(bytes);
                }
                return _texture;
            }
        }

        /// <summary>
        /// The downloaded sound; its length is read from a WAV file and is 0 for other data.
        /// </summary>
        public AudioClip audioClip
        {
            get
            {
                AudioClip clip = new AudioClip();
                clip.name = _url;
                // A WAV file's length: its data chunk's size over its bytes a second.
                byte[] b = bytes;
                int chunk = 12;
                while (b.Length >= 44 && chunk + 8 <= b.Length && b[0] == 'R' && b[8] == 'W')
                {
                    int size = BitConverter.ToInt32(b, chunk + 4);
                    if (b[chunk] == 'd' && b[chunk + 1] == 'a')
                    {
                        clip.length = (float)size / BitConverter.ToInt32(b, 28);
                        break;
                    }
                    chunk += 8 + size;
                }
                return clip;
            }
        }

        private async Task Fetch()
        {
            byte[] data = null;
            string error = null;
            try
            {
                string path = LocalPath(_url);
                if (path != null)
                {
                    if (File.Exists(path))
                    {
                        data = File.ReadAllBytes(path);
                    }
                    else
                    {
                        error = "Couldn't open file " + path;
                    }
                }
                else if (!Android.Device.IsOnline)
                {
                    error = "network is unreachable";
                }
                else
                {
                    using (HttpResponseMessage response = await _client.GetAsync(_url).ConfigureAwait(false))
                    {
                        _progress = 0.5f;
                        data = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                        if (!response.IsSuccessStatusCode)
                        {
                            error = (int)response.StatusCode + " " + response.ReasonPhrase;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                error = e.InnerException != null ? e.InnerException.Message : e.Message;
            }
            lock (_lock)
            {
                _bytes = data;
                _error = error;
            }
            _isDone = true;
        }

        /// <summary>
        /// The file a file:// URL or a plain path names; null for a web URL.
        /// </summary>
        internal static string LocalPath(string url)
        {
            if (url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
            {
                return null;
            }
            if (url.StartsWith("file:", StringComparison.OrdinalIgnoreCase))
            {
                string p = url.Substring(5);
                while (p.StartsWith("//"))
                {
                    p = p.Substring(1);
                }
                return Uri.UnescapeDataString(p);
            }
            return url;
        }

        public void Dispose()
        {
        }
    }
}
