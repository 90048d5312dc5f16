// Stands in for the product's content server: an HTTP server on this machine that serves the
// catalogue in the folder ContentServer/data next to the running assembly (navigation, page, list
// and detail documents, images and media files) and lists a folder asked for with a trailing "/",
// as the casting device on the local network shares its folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ContentServer
{
    /// <summary>
    /// Serves the catalogue's files by their path under the data folder, with a content type by
    /// extension. In a JSON document "{server}" stands for the server's own address, as the
    /// program reached it.
    ///
    /// Paging: the program asks for a page of a list by putting "-start{S}-num{N}" before the
    /// extension of a document's path ("1/list/5002-start0-num9.js"). Unless a file of exactly that
    /// name exists, the answer is the document without that part, its list cut to N entries from
    /// entry S and its total set to the list's full length. The list of a document is its
    /// "data.list" array (total in "data.total"), as the list documents and the VOs that read them
    /// have it (TopticListVO: data.list, data.total); a document whose "data" is itself an array
    /// is cut there, with the total at the top ("total").
    /// </summary>
    public sealed class CatalogueServer
    {
        private static readonly Regex PagePattern = new Regex(@"^(?<path>.*)-start(?<start>\d+)-num(?<num>\d+)(?<ext>\.[^./]*)$");

        private static readonly Dictionary<string, string> ContentTypes = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { ".js", "application/json; charset=utf-8" },
            { ".json", "application/json; charset=utf-8" },
            { ".txt", "text/plain; charset=utf-8" },
            { ".xml", "text/xml; charset=utf-8" },
            { ".png", "image/png" },
            { ".jpg", "image/jpeg" },
            { ".jpeg", "image/jpeg" },
            { ".gif", "image/gif" },
            { ".mp4", "video/mp4" },
            { ".mkv", "video/x-matroska" },
            { ".mp3", "audio/mpeg" },
            { ".ogg", "audio/ogg" },
            { ".wav", "audio/wav" },
            { ".apk", "application/vnd.android.package-archive" },
            { ".zip", "application/zip" },
        };

        /// <summary>
        /// The address of the server started last, e.g. "http://127.0.0.1:18620/"; null before.
        /// </summary>
        public static string Address { get; private set; }

        private readonly HttpListener _listener;
        private readonly string _dataFolder;

        private CatalogueServer(string prefix, string dataFolder)
        {
            _dataFolder = Path.GetFullPath(dataFolder);
            _listener = new HttpListener();
            _listener.Prefixes.Add(prefix);
        }

        /// <summary>
        /// The folder the catalogue is served from.
        /// </summary>
        public string DataFolder
        {
            get { return _dataFolder; }
        }

        /// <summary>
        /// Starts serving at the prefix, e.g. "http://127.0.0.1:18620/", and answers requests on
        /// other threads until Stop.
        /// </summary>
        public static CatalogueServer Start(string prefix)
        {
            string folder = Path.Combine(Path.GetDirectoryName(typeof(CatalogueServer).Assembly.Location), "ContentServer", "data");
            CatalogueServer server = new CatalogueServer(prefix, folder);
            server._listener.Start();
            Address = prefix;
            Task.Run(() => server.Listen());
            return server;
        }

        /// <summary>
        /// Stops serving and frees the address.
        /// </summary>
        public void Stop()
        {
            if (_listener.IsListening)
            {
                _listener.Stop();
            }
            _listener.Close();
        }

        private async Task Listen()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await _listener.GetContextAsync();
                }
                catch (HttpListenerException)
                {
                    return;
                }
                catch (ObjectDisposedException)
                {
                    return;
                }
                // Each request is answered on its own thread; the loop goes on listening.
                Task answer = Task.Run(() => Answer(context));
            }
        }

        private void Answer(HttpListenerContext context)
        {
            HttpListenerResponse response = context.Response;
            try
            {
                string method = context.Request.HttpMethod;
                if (method != "GET" && method != "HEAD")
                {
                    Send(response, 405, "text/plain; charset=utf-8", Encoding.UTF8.GetBytes("method not allowed"), false);
                    return;
                }
                bool withBody = method == "GET";
                string path = Uri.UnescapeDataString(context.Request.Url.AbsolutePath).TrimStart('/');
                string file = FileOf(path);
                if (file != null && File.Exists(file))
                {
                    Send(response, 200, ContentTypeOf(file), Content(file, null, context.Request.Url), withBody);
                    return;
                }
                if (file != null && path.EndsWith("/") && Directory.Exists(file))
                {
                    Send(response, 200, ContentTypes[".json"], Encoding.UTF8.GetBytes(Listing(file, path)), withBody);
                    return;
                }
                Match page = PagePattern.Match(path);
                if (page.Success)
                {
                    string whole = FileOf(page.Groups["path"].Value + page.Groups["ext"].Value);
                    if (whole != null && File.Exists(whole))
                    {
                        int[] slice = { int.Parse(page.Groups["start"].Value), int.Parse(page.Groups["num"].Value) };
                        Send(response, 200, ContentTypeOf(whole), Content(whole, slice, context.Request.Url), withBody);
                        return;
                    }
                }
                Send(response, 404, "text/plain; charset=utf-8", Encoding.UTF8.GetBytes("not found: " + path), withBody);
            }
            catch (Exception ex)
            {
                Console.WriteLine("ContentServer: " + context.Request.Url + " failed: " + ex.Message);
                try
                {
                    Send(response, 500, "text/plain; charset=utf-8", Encoding.UTF8.GetBytes(ex.Message), true);
                }
                catch (Exception)
                {
                    // The connection is gone.
                }
            }
        }

        /// <summary>
        /// The file of a request path; null for a path that leaves the data folder.
        /// </summary>
        private string FileOf(string path)
        {
            string file = Path.GetFullPath(Path.Combine(_dataFolder, path));
            if (!file.StartsWith(_dataFolder + Path.DirectorySeparatorChar, StringComparison.Ordinal))
            {
                return null;
            }
            return file;
        }

        /// <summary>
        /// The bytes to send: a JSON document with "{server}" replaced and, for a page, its list
        /// cut; any other file as it is.
        /// </summary>
        private static byte[] Content(string file, int[] slice, Uri requestUrl)
        {
            if (!IsDocument(file))
            {
                return File.ReadAllBytes(file);
            }
            string text = File.ReadAllText(file, Encoding.UTF8);
            if (slice != null)
            {
                text = Slice(text, slice[0], slice[1]);
            }
            string server = requestUrl.GetLeftPart(UriPartial.Authority) + "/";
            return Encoding.UTF8.GetBytes(text.Replace("{server}", server));
        }

        /// <summary>
        /// A folder's entries, as a casting device lists a shared folder: name, uri (the path from
        /// the server's root, a folder's ending in "/"), bDir and md5Sum (a file's MD5, hex).
        /// </summary>
        private static string Listing(string folder, string path)
        {
            JArray entries = new JArray();
            foreach (string dir in Directory.GetDirectories(folder).OrderBy(d => d, StringComparer.Ordinal))
            {
                entries.Add(new JObject { { "name", Path.GetFileName(dir) }, { "uri", "/" + path + Path.GetFileName(dir) + "/" }, { "bDir", true }, { "md5Sum", string.Empty } });
            }
            foreach (string file in Directory.GetFiles(folder).OrderBy(f => f, StringComparer.Ordinal))
            {
                string md5 = Convert.ToHexString(MD5.HashData(File.ReadAllBytes(file))).ToLowerInvariant();
                entries.Add(new JObject { { "name", Path.GetFileName(file) }, { "uri", "/" + path + Path.GetFileName(file) }, { "bDir", false }, { "md5Sum", md5 } });
            }
            return entries.ToString(Formatting.None);
        }

        private static string Slice(string text, int start, int num)
        {
            JObject document = JObject.Parse(text);
            JToken data = document["data"];
            JArray list;
            JObject totalHolder;
            if (data is JObject && data["list"] is JArray)
            {
                list = (JArray)data["list"];
                totalHolder = (JObject)data;
            }
            else if (data is JArray)
            {
                list = (JArray)data;
                totalHolder = document;
            }
            else
            {
                throw new InvalidDataException("the document has no list to page");
            }
            int total = list.Count;
            JArray page = new JArray();
            for (int i = start; i < total && i < (long)start + num; i++)
            {
                page.Add(list[i]);
            }
            list.Replace(page);
            JToken oldTotal = totalHolder["total"];
            // The total keeps the document's own form: text when the document wrote it as text.
            if (oldTotal != null && oldTotal.Type == JTokenType.String)
            {
                totalHolder["total"] = total.ToString();
            }
            else
            {
                totalHolder["total"] = total;
            }
            return document.ToString(Formatting.None);
        }

        private static bool IsDocument(string file)
        {
            string extension = Path.GetExtension(file);
            return string.Equals(extension, ".js", StringComparison.OrdinalIgnoreCase)
                || string.Equals(extension, ".json", StringComparison.OrdinalIgnoreCase);
        }

        private static string ContentTypeOf(string file)
        {
            string type;
            if (ContentTypes.TryGetValue(Path.GetExtension(file), out type))
            {
                return type;
            }
            return "application/octet-stream";
        }

        private static void Send(HttpListenerResponse response, int status, string contentType, byte[] body, bool withBody)
        {
            response.StatusCode = status;
            response.ContentType = contentType;
            response.ContentLength64 = body.Length;
            if (withBody)
            {
                response.OutputStream.Write(body, 0, body.Length);
            }
            response.Close();
        }
    }
}
