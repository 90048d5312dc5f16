// Stands in for the device's Java class com.velnelor.mj.unity.UnityPublicBusiness: the system
// services the program's Services.PublicService asks for (network, battery, volume, brightness,
// controller, time format, launch hierarchy, reports) and the hand-over of its callback proxy.
using System;
using System.Globalization;
using System.IO;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Android
{
    /// <summary>
    /// Static methods named as the Java side names them.
    /// </summary>
    public static class UnityPublicBusiness
    {
        /// <summary>
        /// Keeps the program's callback proxy; the device reports to it from now on.
        /// </summary>
        public static void setUnityCallback(AndroidJavaProxy callback)
        {
            Device.Callback = callback;
        }

        /// <summary>
        /// Network type: 0 none, 1 Wi-Fi, 2 2G, 3 3G, 4 4G (numbered as the program's NetworkType).
        /// </summary>
        public static int getNetworkType()
        {
            switch (Device.Network)
            {
                case Device.NetworkWifi:
                    return 1;
                case Device.Network2G:
                    return 2;
                case Device.Network3G:
                    return 3;
                case Device.Network4G:
                    return 4;
            }
            return 0;
        }

        /// <summary>
        /// Wi-Fi level 0 (bad) to 3 (best); -1 when not on Wi-Fi.
        /// </summary>
        public static int getWifiLevel()
        {
            return Device.Network == Device.NetworkWifi ? Device.WifiLevel : -1;
        }

        public static bool isNetworkReachable()
        {
            return Device.Network != Device.NetworkOff;
        }

        /// <summary>
        /// Battery level 0-100.
        /// </summary>
        public static int getBatteryLevel()
        {
            return Device.BatteryLevel;
        }

        /// <summary>
        /// True for the 24-hour clock.
        /// </summary>
        public static bool getTimeFormat()
        {
            return Device.Is24Hour;
        }

        /// <summary>
        /// True while a controller is connected.
        /// </summary>
        public static bool getJoystickStatus()
        {
            return Device.JoystickConnected;
        }

        /// <summary>
        /// The headset is connected while the phone sits in it (the tracker sees it).
        /// </summary>
        public static bool isGALVETIX5Connect()
        {
            return Device.TrackerOn;
        }

        public static string getGlassesKey()
        {
            return Device.GlassesKey;
        }

        /// <summary>
        /// The launch hierarchy the launcher handed over; null when none.
        /// </summary>
        public static string getHierarchy()
        {
            return Device.Hierarchy;
        }

        public static int getVolume()
        {
            return Device.Volume;
        }

        public static int getVolumeMax()
        {
            return Device.VolumeMax;
        }

        /// <summary>
        /// Sets the media volume in percent, kept within 0 and 100.
        /// </summary>
        public static void setVolume(int volume)
        {
            Device.Volume = Math.Max(0, Math.Min(100, volume));
        }

        /// <summary>
        /// Screen brightness 0-255.
        /// </summary>
        public static int getBrightness()
        {
            return Device.Brightness;
        }

        public static void setBrightness(int brightness)
        {
            Device.Brightness = Math.Max(0, Math.Min(255, brightness));
        }

        public static int getControlMode()
        {
            return Device.ControlMode;
        }

        public static void setControlMode(int mode)
        {
            Device.ControlMode = mode;
        }

        /// <summary>
        /// Whether this phone plays 4K; true once a 4K test playback was reported good.
        /// </summary>
        public static bool getHDAbility()
        {
            return Device.HDAbility;
        }

        public static void updateHDTestResult()
        {
            Device.HDAbility = true;
        }

        public static string getAPKVersionCode()
        {
            return "1";
        }

        public static string getChannelCode()
        {
            return "local";
        }

        /// <summary>
        /// The device description the ad requests carry.
        /// </summary>
        public static string getADDeviceInfo()
        {
            JObject info = new JObject();
            info["device"] = "Android stand-in";
            info["brand"] = "stand-in";
            info["net"] = Device.Network;
            info["appver"] = getAPKVersionCode();
            info["gid"] = getChannelCode();
            info["os"] = "android";
            info["osver"] = Environment.OSVersion.Version.ToString();
            info["uid"] = AccountField("uid");
            return info.ToString(Newtonsoft.Json.Formatting.None);
        }

        /// <summary>
        /// Size of the application's cache folder, e.g. "1.25M".
        /// </summary>
        public static string getApplicationCacheSize()
        {
            long bytes = 0;
            string folder = CacheFolder();
            if (Directory.Exists(folder))
            {
                foreach (string file in Directory.GetFiles(folder, "*", SearchOption.AllDirectories))
                {
                    bytes += new FileInfo(file).Length;
                }
            }
            return (bytes / 1024f / 1024f).ToString("0.00", CultureInfo.InvariantCulture) + "M";
        }

        /// <summary>
        /// Empties the cache folder and reports whether that worked.
        /// </summary>
        public static void cleanApplicationCache()
        {
            bool cleaned = true;
            try
            {
                string folder = CacheFolder();
                if (Directory.Exists(folder))
                {
                    Directory.Delete(folder, true);
                }
            }
            catch (IOException)
            {
                cleaned = false;
            }
            catch (UnauthorizedAccessException)
            {
                cleaned = false;
            }
            Device.Report("sendCleanAppCacheResult", cleaned);
        }

        /// <summary>
        /// A statistics report (JSON object of strings).
        /// </summary>
        public static void reportMsg(string json)
        {
            Device.Note("report " + json);
        }

        /// <summary>
        /// True turns the screen to portrait, for the launcher's phone interface.
        /// </summary>
        public static void setOrientationMode(bool portrait)
        {
            Device.Portrait = portrait;
        }

        /// <summary>
        /// The program leaves the headset mode for the launcher's page of that content.
        /// </summary>
        public static void unityToAndroid(string type, string subType, string url, string title, string resId, string additionalData)
        {
            Device.Note("unityToAndroid type=" + type + " subType=" + subType + " url=" + url + " title=" + title
                + " resId=" + resId + " data=" + additionalData);
            // Operation 1 (InstallAPK): the launcher installs the downloaded app.
            if (!string.IsNullOrEmpty(additionalData) && (int?)JObject.Parse(additionalData)["operate"] == 1)
            {
                UnityDownloadBusiness.Install((string)JObject.Parse(additionalData)["resId"]);
            }
        }

        /// <summary>
        /// A field of the signed-in account; empty when nobody is signed in.
        /// </summary>
        internal static string AccountField(string name)
        {
            if (Device.Account == null)
            {
                return string.Empty;
            }
            JToken value = JObject.Parse(Device.Account)[name];
            return value == null ? string.Empty : value.ToString();
        }

        private static string CacheFolder()
        {
            return Path.Combine(Device.StorageFolder, "cache");
        }
    }
}
