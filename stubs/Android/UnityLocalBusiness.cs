// Stands in for the device's Java class com.velnelor.mj.unity.UnityLocalBusiness: the video files
// in the device's storage and the "fly screen" (playing from a computer on the local network),
// which the program's AndroidLocalService asks. The one computer found is the content server
// replacement, sharing its "fly" folder.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Android
{
    /// <summary>
    /// Static methods named as the Java side names them.
    /// </summary>
    public static class UnityLocalBusiness
    {
        private static readonly string[] VideoExtensions = { ".mp4", ".mkv", ".avi", ".mov", ".flv", ".wmv", ".rmvb", ".3gp", ".m4v", ".ts" };

        /// <summary>
        /// Fly-screen errors: the device is not connected; a folder could not be read.
        /// </summary>
        private const int FlyScreenDeviceDisconnect = 6;
        private const int FlyScreenResourceFail = 7;

        /// <summary>
        /// The folder the casting device shares.
        /// </summary>
        private const string FlyRoot = "/fly/";

        private static readonly HttpClient _http = new HttpClient();
        private static string _flyFolder;

        /// <summary>
        /// Reports the video files in the storage folder: name (without extension), path,
        /// thumbPath (none: empty), size ("12.34M"), length (size in bytes) and lastModify
        /// (milliseconds since 1970).
        /// </summary>
        public static void getLocalVideoData()
        {
            JArray videos = new JArray();
            foreach (string path in VideoFiles())
            {
                FileInfo info = new FileInfo(path);
                JObject video = new JObject();
                video["name"] = Path.GetFileNameWithoutExtension(path);
                video["path"] = info.FullName;
                video["thumbPath"] = string.Empty;
                video["size"] = (info.Length / 1024f / 1024f).ToString("0.00", CultureInfo.InvariantCulture) + "M";
                video["length"] = info.Length;
                video["lastModify"] = new DateTimeOffset(info.LastWriteTimeUtc).ToUnixTimeMilliseconds();
                videos.Add(video);
            }
            Device.Report("sendLocalVideoJSONArray", videos.ToString(Formatting.None));
        }

        /// <summary>
        /// Reports the video's 3D/panorama type, told by its file name: "cube" 18 (180 cubemap),
        /// "360" 7 (2D 360), "180" 5 (2D 180), "3d" 1 (side by side), otherwise 0 (plain 2D).
        /// </summary>
        public static void getVideoType(string videoPath)
        {
            string name = Path.GetFileNameWithoutExtension(videoPath ?? string.Empty).ToLowerInvariant();
            int type = 0;
            if (name.Contains("cube"))
            {
                type = 18;
            }
            else if (name.Contains("360"))
            {
                type = 7;
            }
            else if (name.Contains("180"))
            {
                type = 5;
            }
            else if (name.Contains("3d"))
            {
                type = 1;
            }
            Device.Report("sendGetVideoTypeCompleted", type);
        }

        /// <summary>
        /// Deletes a file in the storage folder; false for anything else or a failure.
        /// </summary>
        public static bool deleteFile(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return false;
            }
            string full = Path.GetFullPath(path);
            string root = Path.GetFullPath(Device.StorageFolder) + Path.DirectorySeparatorChar;
            if (!full.StartsWith(root, StringComparison.Ordinal) || !File.Exists(full))
            {
                return false;
            }
            try
            {
                File.Delete(full);
                return true;
            }
            catch (IOException)
            {
                return false;
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
        }

        public static void flyScreenInit()
        {
        }

        /// <summary>
        /// Reports the fly-screen devices found on the network: the computer that runs the content
        /// server replacement, when one runs; it shares the server's "fly" folder.
        /// </summary>
        public static void freshDevlistClick()
        {
            _flyFolder = null;
            JArray devices = new JArray();
            Uri server = FlyServer();
            if (server != null)
            {
                devices.Add(new JObject { { "id", "1" }, { "name", Environment.MachineName }, { "ip", server.Host },
                    { "port", server.Port.ToString(CultureInfo.InvariantCulture) }, { "icheck", "0" }, { "isLive", "1" } });
            }
            Device.Report("sendFlyScreenDeviceList", devices.ToString(Formatting.None));
        }

        public static void getFlyScreenData()
        {
            freshDevlistClick();
        }

        public static void getFlyScreenType(string videoPath)
        {
            getVideoType(videoPath);
        }

        /// <summary>
        /// Logs in to the device and reports its web port and its shared folder.
        /// </summary>
        public static void getDeviceResourceList(string id, bool flag)
        {
            Uri server = FlyServer();
            if (server == null)
            {
                Device.Report("sendFlyScreenException", FlyScreenDeviceDisconnect);
                return;
            }
            Device.Report("sendFlyScreenServerPort", server.Port);
            forwardDir(FlyRoot);
        }

        /// <summary>
        /// Opens a folder of the device (its uri) and reports its files.
        /// </summary>
        public static void forwardDir(string url)
        {
            Uri server = FlyServer();
            if (server == null)
            {
                Device.Report("sendFlyScreenException", FlyScreenDeviceDisconnect);
                return;
            }
            _flyFolder = url;
            Task.Run(async () =>
            {
                try
                {
                    string json = await _http.GetStringAsync(new Uri(server, url));
                    Device.Report("sendFlyScreenDeviceResourceList", json);
                }
                catch (HttpRequestException)
                {
                    Device.Report("sendFlyScreenException", FlyScreenResourceFail);
                }
            });
        }

        /// <summary>
        /// Goes up a folder; from the shared folder itself, back to the device list.
        /// </summary>
        public static void backDir()
        {
            if (_flyFolder == null || _flyFolder == FlyRoot)
            {
                freshDevlistClick();
                return;
            }
            string parent = _flyFolder.TrimEnd('/');
            forwardDir(parent.Substring(0, parent.LastIndexOf('/') + 1));
        }

        public static void checkSokect(string ip)
        {
            if (FlyServer() == null)
            {
                Device.Report("sendFlyScreenException", FlyScreenDeviceDisconnect);
            }
        }

        /// <summary>
        /// Whether a device's folder is open.
        /// </summary>
        public static bool getCurrentDirectory()
        {
            return _flyFolder != null;
        }

        /// <summary>
        /// Address of the device's web server, to which a file's uri is added.
        /// </summary>
        public static string getDeviceURL()
        {
            Uri server = FlyServer();
            return server == null ? string.Empty : server.GetLeftPart(UriPartial.Authority);
        }

        private static Uri FlyServer()
        {
            string address = ContentServer.CatalogueServer.Address;
            return address == null ? null : new Uri(address);
        }

        private static List<string> VideoFiles()
        {
            List<string> files = new List<string>();
            if (!Directory.Exists(Device.StorageFolder))
            {
                return files;
            }
            foreach (string path in Directory.GetFiles(Device.StorageFolder, "*", SearchOption.AllDirectories))
            {
                if (Array.IndexOf(VideoExtensions, Path.GetExtension(path).ToLowerInvariant()) >= 0)
                {
                    files.Add(path);
                }
            }
            files.Sort(StringComparer.Ordinal);
            return files;
        }
    }
}
