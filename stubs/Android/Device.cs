// Stands in for the Android device itself: the state its system services keep (network, Wi-Fi
// level, battery, controller, tracker, light sensor, USB, time format, volume, brightness, the
// signed-in account, the launch hierarchy, installed packages, firmware) and the program's callback
// proxy that the device reports state changes to. The Player's `device NAME VALUE` command lands
// in Set; tests use Set, Reset and the hooks below. The Java classes beside this file read and
// change this state.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Android
{
    /// <summary>
    /// The device's state and its line to the program.
    /// Network codes as the device broadcasts them (sendNetworkChange): -1 unknown, 0 none,
    /// 1 mobile, 2 Wi-Fi. Wi-Fi level: 0 (bad) to 3 (best).
    /// </summary>
    public static class Device
    {
        /// <summary>Connection kinds of the network state.</summary>
        internal const string NetworkOff = "off";
        internal const string NetworkWifi = "wifi";
        internal const string Network2G = "2g";
        internal const string Network3G = "3g";
        internal const string Network4G = "4g";

        private static readonly object _lock = new object();
        private static readonly List<string> _messages = new List<string>();

        private static AndroidJavaProxy _callback;
        private static string _storageFolder;

        internal static string Network;
        internal static int WifiLevel;
        internal static int BatteryLevel;
        internal static bool JoystickConnected;
        internal static bool TrackerOn;
        internal static bool LightSensorOn;
        internal static bool UsbConnected;
        internal static bool Is24Hour;
        /// <summary>Media volume in percent; VolumeMax is the number of the system's volume steps.</summary>
        internal static int Volume;
        internal static int VolumeMax;
        internal static int Brightness;
        internal static int ControlMode;
        internal static bool Portrait;
        internal static bool HDAbility;
        internal static string GlassesKey;
        internal static string Model;
        internal static int MemorySize;
        internal static int ScreenWidth;
        internal static int ScreenHeight;
        internal static string Hierarchy;
        internal static string Account;
        internal static float MagicBeans;
        internal static float MagicTokens;
        internal static HashSet<string> Purchased = new HashSet<string>();
        internal static bool EnableJoystickReport;
        internal static int PCIType;
        internal static int MCUVersion;
        internal static int BLEVersion;
        internal static int OfferedFirewareType;
        internal static int OfferedUpgradeMode;

        static Device()
        {
            Reset();
        }

        /// <summary>
        /// The device's storage (downloads, local media, history, cache): a folder next to the
        /// running program unless a test points it elsewhere.
        /// </summary>
        public static string StorageFolder
        {
            get
            {
                if (string.IsNullOrEmpty(_storageFolder))
                {
                    _storageFolder = Path.Combine(AppContext.BaseDirectory, "DeviceStorage");
                }
                return _storageFolder;
            }
            set { _storageFolder = value; }
        }

        /// <summary>
        /// What the program told the device that has no other effect here (reports, the return to
        /// the portrait launcher, started apps), one line each, oldest first.
        /// </summary>
        public static IList<string> Messages
        {
            get
            {
                lock (_lock)
                {
                    return _messages.ToArray();
                }
            }
        }

        /// <summary>
        /// The program's callback proxy, once the program has handed it over.
        /// </summary>
        public static AndroidJavaProxy Callback
        {
            get { return _callback; }
            internal set { _callback = value; }
        }

        /// <summary>
        /// Back to a fresh device: Wi-Fi at level 3, battery full, no controller, phone in the
        /// headset, 24-hour clock, not signed in, no launch hierarchy, nothing bought, no firmware
        /// update, storage next to the program (with the apps installed there). The program's
        /// callback proxy is kept: the program hands it over only once.
        /// </summary>
        public static void Reset()
        {
            lock (_lock)
            {
                Network = NetworkWifi;
                WifiLevel = 3;
                BatteryLevel = 100;
                JoystickConnected = false;
                TrackerOn = true;
                LightSensorOn = false;
                UsbConnected = false;
                Is24Hour = true;
                Volume = 50;
                VolumeMax = 15;
                Brightness = 128;
                ControlMode = 0;
                Portrait = false;
                HDAbility = false;
                GlassesKey = string.Empty;
                Model = "Stand-in VR Headset";
                MemorySize = 3072;
                ScreenWidth = 1920;
                ScreenHeight = 1080;
                Hierarchy = null;
                Account = null;
                MagicBeans = 0f;
                MagicTokens = 0f;
                Purchased.Clear();
                EnableJoystickReport = false;
                PCIType = 1;
                MCUVersion = 1;
                BLEVersion = 1;
                OfferedFirewareType = 0;
                OfferedUpgradeMode = 0;
                _storageFolder = null;
                _messages.Clear();
            }
        }

        /// <summary>
        /// Changes one state and reports it to the program as the device would. Names and values:
        /// network off|none|on|wifi|mobile|4g|3g|2g; wifi 0-3 (level); battery 0-100;
        /// joystick, tracker, light (light sensor), usb: on|off; timeformat 12|24; controlmode 0|1
        /// (1: the controller alone steers the view); glasses KEY (the glasses in use);
        /// hierarchy JSON (the launch hierarchy, as SetHierarchy); firmware mcu|ble|none, with
        /// "-forced" after the chip for a forced update (as OfferFireware).
        /// Returns false for an unknown name or value.
        /// </summary>
        public static bool Set(string name, string value)
        {
            string key = name == null ? string.Empty : name.Trim().ToLowerInvariant();
            string text = value == null ? string.Empty : value.Trim().ToLowerInvariant();
            bool flag;
            int number;
            switch (key)
            {
                case "network":
                    string network = ParseNetwork(text);
                    if (network == null)
                    {
                        break;
                    }
                    Network = network;
                    Report("sendNetworkChange", NetworkCode());
                    if (Network == NetworkWifi)
                    {
                        Report("sendWifiLevelChange", WifiLevel);
                    }
                    return true;
                case "wifi":
                    if (!int.TryParse(text, out number))
                    {
                        break;
                    }
                    WifiLevel = Math.Max(0, Math.Min(3, number));
                    if (Network == NetworkWifi)
                    {
                        Report("sendWifiLevelChange", WifiLevel);
                    }
                    return true;
                case "battery":
                    if (!int.TryParse(text, out number))
                    {
                        break;
                    }
                    BatteryLevel = Math.Max(0, Math.Min(100, number));
                    Report("sendBatteryLevel", BatteryLevel);
                    return true;
                case "joystick":
                    if (!ParseSwitch(text, out flag))
                    {
                        break;
                    }
                    JoystickConnected = flag;
                    if (flag)
                    {
                        // A newly connected controller is reported once (GetEnableJoystickReport).
                        EnableJoystickReport = true;
                    }
                    // The device's sense is "pulled out": true when the controller went away.
                    Report("sendJoystickStatus", !flag);
                    return true;
                case "tracker":
                    if (!ParseSwitch(text, out flag))
                    {
                        break;
                    }
                    TrackerOn = flag;
                    Report("sendGlassTrackerStatus", flag);
                    if (!flag)
                    {
                        UnityFirewareBusiness.ApplyUploaded();
                    }
                    return true;
                case "light":
                case "lightsensor":
                    if (!ParseSwitch(text, out flag))
                    {
                        break;
                    }
                    LightSensorOn = flag;
                    Report("sendLowPowerStatus", flag);
                    return true;
                case "usb":
                    if (!ParseSwitch(text, out flag))
                    {
                        break;
                    }
                    UsbConnected = flag;
                    Report("sendUsbDeviceState", flag);
                    return true;
                case "timeformat":
                    if (text != "12" && text != "24")
                    {
                        break;
                    }
                    // The program has no callback for this; it reads the format when the status
                    // bar is shown or the program resumes.
                    Is24Hour = text == "24";
                    return true;
                case "controlmode":
                    if (text != "0" && text != "1")
                    {
                        break;
                    }
                    // Read by the program when a controller connects.
                    ControlMode = text == "1" ? 1 : 0;
                    return true;
                case "glasses":
                    // Read by the program when it resumes.
                    GlassesKey = value.Trim();
                    return true;
                case "hierarchy":
                    // Read by the program when it starts.
                    SetHierarchy(value.Trim());
                    return true;
                case "firmware":
                    int chip = Array.IndexOf(new string[] { "none", "mcu", "ble" }, text.Replace("-forced", string.Empty));
                    if (chip < 0)
                    {
                        break;
                    }
                    // Read by the program when it starts.
                    OfferFireware(chip, text.EndsWith("-forced") ? 3 : 4);
                    return true;
            }
            Debug.LogWarning("Device: unknown state or value: " + name + " " + value);
            return false;
        }

        /// <summary>
        /// Makes the device another phone: its model name, memory in MB and screen size in
        /// pixels, as the engine reports them (SystemInfo, Screen). Set before the program starts.
        /// </summary>
        public static void SetHardware(string model, int memorySize, int screenWidth, int screenHeight)
        {
            Model = model;
            MemorySize = memorySize;
            ScreenWidth = screenWidth;
            ScreenHeight = screenHeight;
        }

        /// <summary>
        /// Hands the program a launch hierarchy (JSON array of levels, as the launcher passes it
        /// when it starts the headset mode); null or empty for none.
        /// </summary>
        public static void SetHierarchy(string json)
        {
            Hierarchy = string.IsNullOrEmpty(json) ? null : json;
        }

        /// <summary>
        /// Signs a user in: a JSON object with the account fields (uid, userName, nickName, mobile,
        /// email, rechargeModou, giftModou, logoUrl). Null signs out.
        /// </summary>
        public static void SignIn(string accountJson)
        {
            Account = string.IsNullOrEmpty(accountJson) ? null : accountJson;
        }

        /// <summary>
        /// Marks a resource as bought (or not) by the signed-in user.
        /// </summary>
        public static void SetPurchased(string resId, bool purchased)
        {
            if (purchased)
            {
                Purchased.Add(resId);
            }
            else
            {
                Purchased.Remove(resId);
            }
        }

        /// <summary>
        /// The signed-in user's balance: magic beans (payment type 1) and magic tokens (type 2).
        /// </summary>
        public static void SetBalance(float magicBeans, float magicTokens)
        {
            MagicBeans = magicBeans;
            MagicTokens = magicTokens;
        }

        /// <summary>
        /// Offers a firmware update: type 1 MCU, 2 BLE; mode 3 forced, 4 not forced. Type 0 takes
        /// the offer back.
        /// </summary>
        public static void OfferFireware(int firewareType, int upgradeMode)
        {
            OfferedFirewareType = firewareType;
            OfferedUpgradeMode = firewareType == 0 ? 0 : upgradeMode;
        }

        /// <summary>
        /// Installs (or removes) an app by its package name.
        /// </summary>
        public static void InstallPackage(string packageName, bool installed)
        {
            HashSet<string> packages = Packages;
            if (installed)
            {
                packages.Add(packageName);
            }
            else
            {
                packages.Remove(packageName);
            }
            Directory.CreateDirectory(StorageFolder);
            File.WriteAllLines(PackagesFile, packages);
        }

        /// <summary>
        /// The installed apps' package names, kept in the storage folder as the device keeps its
        /// apps across starts.
        /// </summary>
        internal static HashSet<string> Packages
        {
            get { return File.Exists(PackagesFile) ? new HashSet<string>(File.ReadAllLines(PackagesFile)) : new HashSet<string>(); }
        }

        private static string PackagesFile
        {
            get { return Path.Combine(StorageFolder, "packages.txt"); }
        }

        /// <summary>
        /// The connection code as the device broadcasts it: 0 none, 1 mobile, 2 Wi-Fi.
        /// </summary>
        /// <summary>
        /// The program's requests go out through the device: with the network off they fail.
        /// </summary>
        internal static bool IsOnline
        {
            get { return Network != NetworkOff; }
        }

        internal static int NetworkCode()
        {
            if (Network == NetworkOff)
            {
                return 0;
            }
            return Network == NetworkWifi ? 2 : 1;
        }

        /// <summary>
        /// Calls the method of the program's callback proxy that stands for the event; dropped
        /// when the program has not handed a proxy over yet.
        /// </summary>
        internal static void Report(string method, params object[] args)
        {
            AndroidJavaProxy callback = _callback;
            if (callback == null)
            {
                Debug.Log("Device: no callback proxy yet, " + method + " not delivered");
                return;
            }
            callback.Invoke(method, args);
        }

        /// <summary>
        /// Keeps a line of what the program told the device.
        /// </summary>
        internal static void Note(string message)
        {
            lock (_lock)
            {
                _messages.Add(message);
            }
            Debug.Log("Device: " + message);
        }

        private static string ParseNetwork(string text)
        {
            switch (text)
            {
                case "off":
                case "none":
                case "0":
                    return NetworkOff;
                case "on":
                case "wifi":
                    return NetworkWifi;
                case "mobile":
                case "4g":
                    return Network4G;
                case "3g":
                    return Network3G;
                case "2g":
                    return Network2G;
            }
            return null;
        }

        private static bool ParseSwitch(string text, out bool flag)
        {
            switch (text)
            {
                case "on":
                case "true":
                case "1":
                case "yes":
                    flag = true;
                    return true;
                case "off":
                case "false":
                case "0":
                case "no":
                    flag = false;
                    return true;
            }
            flag = false;
            return false;
        }
    }
}
