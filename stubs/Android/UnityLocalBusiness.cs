// Stands in for the device's Java class com.velnelor.mj.unity.UnityLocalBusiness: the video files
// in the device's storage and the "fly screen" (playing from a computer on the local network),
// which the program's AndroidLocalService asks. No computer runs the fly-screen server here, so
// the device list is empty and a device's files cannot be reached.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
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
        /// Fly-screen error: the device is not connected.
        /// </summary>
        private const int FlyScreenDeviceDisconnect = 6;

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
        /// Reports the fly-screen devices found on the network: none.
        /// </summary>
        public static void freshDevlistClick()
        {
            Device.Report("sendFlyScreenDeviceList", "[]");
        }

        public static void getFlyScreenData()
        {
            freshDevlistClick();
        }

        public static void getFlyScreenType(string videoPath)
        {
            Device.Report("sendFlyScreenException", FlyScreenDeviceDisconnect);
        }

        public static void getDeviceResourceList(string id, bool flag)
        {
            Device.Report("sendFlyScreenException", FlyScreenDeviceDisconnect);
        }

        public static void forwardDir(string url)
        {
            Device.Report("sendFlyScreenException", FlyScreenDeviceDisconnect);
        }

        public static void backDir()
        {
            Device.Report("sendFlyScreenException", FlyScreenDeviceDisconnect);
        }

        public static void checkSokect(string ip)
        {
            Device.Report("sendFlyScreenException", FlyScreenDeviceDisconnect);
        }

        /// <summary>
        /// Whether a device's folder is open: never, with no device.
        /// </summary>
        public static bool getCurrentDirectory()
        {
            return false;
        }

        /// <summary>
        /// Address of the connected device: none.
        /// </summary>
        public static string getDeviceURL()
        {
            return string.Empty;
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
