using System.Collections.Generic;
using DorvaRo;
using JsonFx.Json;
using UnityEngine;

namespace Services
{
    /// <summary>
    /// 公共服务: the device's system services (network, battery, volume, brightness, controller,
    /// time format, launch hierarchy, reports), asked from the device's Java class directly.
    /// </summary>
    public static class PublicService
    {
        private const string JavaClassName = "com.velnelor.mj.unity.UnityPublicBusiness";

        private static readonly AndroidJavaClass JavaObject = new AndroidJavaClass(JavaClassName);

        /// <summary>
        /// 传递AndroidProxy到Android平台: the device reports its changes to it from then on.
        /// </summary>
        public static void SendAndroidProxyToAndroid()
        {
            JavaObject.CallStatic("setUnityCallback", AndroidProxy.Instance);
        }

        public static NetworkType GetNetworkType()
        {
            return (NetworkType)JavaObject.CallStatic<int>("getNetworkType");
        }

        public static WifiLevel GetWifiLevelType()
        {
            return (WifiLevel)JavaObject.CallStatic<int>("getWifiLevel");
        }

        public static bool IsNetWorkReachable()
        {
            return JavaObject.CallStatic<bool>("isNetworkReachable");
        }

        /// <summary>
        /// 电量（0~100）
        /// </summary>
        public static int GetBatteryLevel()
        {
            return JavaObject.CallStatic<int>("getBatteryLevel");
        }

        /// <summary>
        /// true: 24小时制
        /// </summary>
        public static bool GetTimeFormat()
        {
            return JavaObject.CallStatic<bool>("getTimeFormat");
        }

        /// <summary>
        /// true: 手柄已连接
        /// </summary>
        public static bool GetJoystickStatus()
        {
            return JavaObject.CallStatic<bool>("getJoystickStatus");
        }

        public static bool GetGALVETIX5Connect()
        {
            return JavaObject.CallStatic<bool>("isGALVETIX5Connect");
        }

        public static string GetGlassesKey()
        {
            return JavaObject.CallStatic<string>("getGlassesKey");
        }

        /// <summary>
        /// The levels of the launcher's page the program was started for, deepest last; null when
        /// the launcher handed none over.
        /// </summary>
        public static VerticalVersionData[] GetHierarchy()
        {
            string json = JavaObject.CallStatic<string>("getHierarchy");
            if (string.IsNullOrEmpty(json))
            {
                return null;
            }
            return JsonReader.Deserialize<VerticalVersionData[]>(json);
        }

        public static int GetVolumeCurrent()
        {
            return JavaObject.CallStatic<int>("getVolume");
        }

        public static int GetVolumeMax()
        {
            return JavaObject.CallStatic<int>("getVolumeMax");
        }

        public static void SetVolumeCurrent(int volume)
        {
            JavaObject.CallStatic("setVolume", volume);
        }

        /// <summary>
        /// 屏幕亮度（0~255）
        /// </summary>
        public static int GetBrightnessUser()
        {
            return JavaObject.CallStatic<int>("getBrightness");
        }

        public static void SetBrightnessUser(int brightness)
        {
            JavaObject.CallStatic("setBrightness", brightness);
        }

        public static int GetControlMode()
        {
            return JavaObject.CallStatic<int>("getControlMode");
        }

        public static void SetControlMode(int mode)
        {
            JavaObject.CallStatic("setControlMode", mode);
        }

        /// <summary>
        /// 是否支持4K
        /// </summary>
        public static bool GetHDAbility()
        {
            return JavaObject.CallStatic<bool>("getHDAbility");
        }

        /// <summary>
        /// Tells the device that a 4K test playback ran well.
        /// </summary>
        public static void UpdateHDTestResult()
        {
            JavaObject.CallStatic("updateHDTestResult");
        }

        public static string GetAPKVersionCode()
        {
            return JavaObject.CallStatic<string>("getAPKVersionCode");
        }

        public static string GetChannelCode()
        {
            return JavaObject.CallStatic<string>("getChannelCode");
        }

        /// <summary>
        /// 广告请求的设备信息（JSON）
        /// </summary>
        public static string GetADDeviceInfo()
        {
            return JavaObject.CallStatic<string>("getADDeviceInfo");
        }

        public static string GetApplicationCacheSize()
        {
            return JavaObject.CallStatic<string>("getApplicationCacheSize");
        }

        /// <summary>
        /// The result comes back through AndroidCallback.CleanApplicationCacheCallback.
        /// </summary>
        public static void CleanApplicationCache()
        {
            JavaObject.CallStatic("cleanApplicationCache");
        }

        /// <summary>
        /// 上报统计信息
        /// </summary>
        public static void ReportMsg(Dictionary<string, string> msg)
        {
            JavaObject.CallStatic("reportMsg", JsonWriter.Serialize(msg));
        }

        /// <summary>
        /// true: 竖屏
        /// </summary>
        public static void SetOrientationMode(bool portrait)
        {
            JavaObject.CallStatic("setOrientationMode", portrait);
        }

        /// <summary>
        /// Leaves the headset mode for the launcher's page of that content.
        /// </summary>
        public static void UnityToAndroid(int type, int subType, string url, string title, string resId, JumpAdditionalData additionalData)
        {
            UnityToAndroid(type.ToString(), subType.ToString(), url, title, resId, additionalData);
        }

        /// <summary>
        /// The same with type and sub-type as text, as HorizonalVersionData keeps them.
        /// </summary>
        public static void UnityToAndroid(string type, string subType, string url, string title, string resId, JumpAdditionalData additionalData)
        {
            string data = additionalData == null ? string.Empty : additionalData.ToJson();
            JavaObject.CallStatic("unityToAndroid", type, subType, url, title, resId, data);
        }
    }
}
