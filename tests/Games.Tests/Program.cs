using System.IO;
using System.Net;
using System.Net.Sockets;
using ContentServer;
using Xunit;

// The program runs in one engine world per process, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Games.Tests
{
    /// <summary>
    /// Starts the program the way the Player does: the content server replacement, a fresh
    /// device, then Main in a fresh world. The server listens on a free port of this machine and
    /// the program's server setting is pointed at it, so a running Player does not get in the way.
    /// </summary>
    public static class Program
    {
        private static CatalogueServer _server;

        public static string ServerUri { get; private set; }

        /// <summary>
        /// The ad host's stand-in, the http proxy of the tests.
        /// </summary>
        public static AdServer Ads { get; private set; }

        /// <summary>
        /// The device is reset first; prepare, when given, sets its state before the program
        /// starts.
        /// </summary>
        public static Player.Session Start(System.Action prepare = null)
        {
            if (_server == null)
            {
                PointSettingAtFreePort();
                _server = CatalogueServer.Start(ServerUri);
                Ads = AdServer.Start(0);
                Ads.UseAsProxy();
            }
            Android.Device.Reset();
            // As in a fresh process, the device has no program to report to until it starts.
            Android.UnityPublicBusiness.setUnityCallback(null);
            if (prepare != null)
            {
                prepare();
            }
            string dataRoot = Path.Combine(Path.GetTempPath(), "games-tests-" + System.Guid.NewGuid().ToString("N"));
            Player.Session session = Player.Session.Start(dataRoot);
            // The program makes Loom's holder and hands the device its proxy once a process; each
            // fresh world needs them again.
            Loom.Initialize();
            Android.UnityPublicBusiness.setUnityCallback(AndroidProxy.Instance);
            session.Execute("wait 1.5");
            return session;
        }

        private static void PointSettingAtFreePort()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            ServerUri = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
            probe.Stop();

            string source = UnityEngine.Resources.Root;
            string copy = Path.Combine(Path.GetTempPath(), "games-tests-resources-" + System.Guid.NewGuid().ToString("N"));
            foreach (string file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
            {
                string target = Path.Combine(copy, Path.GetRelativePath(source, file));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target);
            }
            File.WriteAllText(Path.Combine(copy, "Config", "server.json"), "{ \"resourceServerUri\": \"" + ServerUri + "\" }");
            UnityEngine.Resources.Root = copy;
        }
    }
}
