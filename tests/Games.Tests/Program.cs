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

        /// <summary>
        /// The screen once done says so, after half a second at least and fifteen at
        /// most: the replies of the server, the device and the players come in on their own time.
        /// </summary>
        public static string Until(Player.Session session, System.Func<string, bool> done)
        {
            session.Execute("wait 0.5");
            string screen = session.Execute("screen");
            for (int i = 0; i < 60 && !done(screen); i++)
            {
                session.Execute("wait 0.25");
                screen = session.Execute("screen");
            }
            return screen;
        }

        /// <summary>
        /// Runs frames until done says so, fifteen seconds at most.
        /// </summary>
        public static void WaitFor(Player.Session session, System.Func<bool> done)
        {
            for (int i = 0; i < 60 && !done(); i++)
            {
                session.Execute("wait 0.25");
            }
        }

        /// <summary>
        /// Runs the command and gives the screen once it holds expect.
        /// </summary>
        public static string Until(Player.Session session, string command, string expect)
        {
            session.Execute(command);
            return Until(session, screen => screen.Contains(expect));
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
