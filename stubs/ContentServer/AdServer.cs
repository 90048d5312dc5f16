// Stands in for the ad host that AdManager.cs names: an HTTP proxy on this machine that answers
// the requests for that host from the catalogue's ad data (ads/scene{scene_id}.js for the
// positions of a theatre, the catalogue's files for the pictures) and counts the impression
// reports ("/pv"). The program reaches it through the standard http proxy setting (UseAsProxy).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Web;

namespace ContentServer
{
    public sealed class AdServer
    {
        private readonly TcpListener _listener;
        private readonly string _dataFolder;
        private readonly List<string> _impressions = new List<string>();

        private AdServer(int port)
        {
            _listener = new TcpListener(IPAddress.Loopback, port);
            _dataFolder = Path.Combine(Path.GetDirectoryName(typeof(AdServer).Assembly.Location), "ContentServer", "data");
        }

        public int Port
        {
            get { return ((IPEndPoint)_listener.LocalEndpoint).Port; }
        }

        /// <summary>
        /// The impression reports received so far, by their query.
        /// </summary>
        public List<string> Impressions
        {
            get
            {
                lock (_impressions)
                {
                    return new List<string>(_impressions);
                }
            }
        }

        /// <summary>
        /// Serves on the port of 127.0.0.1, 0 for a free one.
        /// </summary>
        public static AdServer Start(int port)
        {
            AdServer server = new AdServer(port);
            server._listener.Start();
            Task.Run(() => server.Listen());
            return server;
        }

        /// <summary>
        /// Sets the standard http proxy setting of this process to the server; requests to this
        /// machine go direct.
        /// </summary>
        public void UseAsProxy()
        {
            Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + Port);
            Environment.SetEnvironmentVariable("no_proxy", "127.0.0.1,localhost");
        }

        private async Task Listen()
        {
            while (true)
            {
                TcpClient client = await _listener.AcceptTcpClientAsync();
                Task answer = Task.Run(() => Answer(client));
            }
        }

        /// <summary>
        /// A proxy request names the whole URL: "GET http://host/path?query HTTP/1.1".
        /// </summary>
        private void Answer(TcpClient client)
        {
            using (client)
            using (NetworkStream stream = client.GetStream())
            {
                StreamReader reader = new StreamReader(stream, Encoding.ASCII);
                string[] request = (reader.ReadLine() ?? string.Empty).Split(' ');
                while (!string.IsNullOrEmpty(reader.ReadLine()))
                {
                }
                Uri url;
                if (request.Length < 2 || !Uri.TryCreate(request[1], UriKind.Absolute, out url))
                {
                    Send(stream, "400 Bad Request", "text/plain", Encoding.ASCII.GetBytes("not a proxy request"));
                    return;
                }
                string file = Path.Combine(_dataFolder, url.AbsolutePath.TrimStart('/'));
                if (url.AbsolutePath == "/Consultation/web.php")
                {
                    file = Path.Combine(_dataFolder, "ads", "scene" + HttpUtility.ParseQueryString(url.Query)["scene_id"] + ".js");
                }
                else if (url.AbsolutePath == "/pv")
                {
                    lock (_impressions)
                    {
                        _impressions.Add(url.Query.TrimStart('?'));
                    }
                    Send(stream, "200 OK", "text/plain", new byte[0]);
                    return;
                }
                if (!file.StartsWith(_dataFolder, StringComparison.Ordinal) || !File.Exists(file))
                {
                    Send(stream, "404 Not Found", "text/plain", Encoding.ASCII.GetBytes("not found"));
                    return;
                }
                Send(stream, "200 OK", file.EndsWith(".png") ? "image/png" : "application/json; charset=utf-8", File.ReadAllBytes(file));
            }
        }

        private static void Send(Stream stream, string status, string contentType, byte[] body)
        {
            byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Type: " + contentType + "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
            stream.Write(head, 0, head.Length);
            stream.Write(body, 0, body.Length);
        }
    }
}
