// Stands in for the BestHTTP plug-in: HTTPManager, the settings shared by all requests.
using System;
using System.Net.Http;

namespace BestHTTP
{
    /// <summary>
    /// Holds the one HttpClient all requests go through. The standard proxy settings of the
    /// process apply to it.
    /// </summary>
    public static class HTTPManager
    {
        /// <summary>
        /// Seconds allowed to open a connection before the request ends as ConnectionTimedOut.
        /// </summary>
        internal const int ConnectTimeoutSeconds = 20;

        /// <summary>
        /// Seconds allowed for the whole request before it ends as TimedOut.
        /// </summary>
        internal const int RequestTimeoutSeconds = 60;

        private static readonly object _lock = new object();
        private static HttpClient _client;

        /// <summary>
        /// Kept for the callers; this stand-in never caches, so every request goes to the network.
        /// </summary>
        public static bool IsCachingDisabled { get; set; }

        internal static HttpClient Client
        {
            get
            {
                lock (_lock)
                {
                    if (_client == null)
                    {
                        SocketsHttpHandler handler = new SocketsHttpHandler();
                        handler.ConnectTimeout = TimeSpan.FromSeconds(ConnectTimeoutSeconds);
                        _client = new HttpClient(handler);
                        // Each request has its own deadline.
                        _client.Timeout = System.Threading.Timeout.InfiniteTimeSpan;
                    }
                    return _client;
                }
            }
        }
    }
}
