/*
 * Static front for firmware and joystick queries. It forwards each call to an IFirewareService
 * chosen on first use: AndroidFirewareSevice on Android, WindowsFirewareService on any other
 * platform. The instance is kept for the life of the program, so every later call reaches the same
 * object. CheckFirewareUpdate answers through a callback, while the other methods return the
 * service's answer directly.
 */
using UnityEngine;

namespace Services
{
    /// <summary>
    /// 固件服务: hands on to the platform's firmware service, the Android one on the device.
    /// </summary>
    public static class FirewareService
    {
        private static IFirewareService _service;

        private static IFirewareService Service
        {
            get
            {
                // This check runs on every access, but only the first access, while _service is
                // still null, creates an instance.
                if (_service == null)
                {
                    if (Application.platform == RuntimePlatform.Android)
                    {
                        _service = new AndroidFirewareSevice();
                    }
                    else
                    {
                        _service = new WindowsFirewareService();
                    }
                }
                return _service;
            }
        }

        /// <summary>
        /// An update, if any, comes back through AndroidProxy.FirewareUpdateCallback.
        /// </summary>
        public static void CheckFirewareUpdate()
        {
            Service.CheckFirewareUpdate();
        }

        /// <summary>
        /// flag and type are passed through untouched, and the service alone decides their effect.
        /// </summary>
        public static void UpdateFireware(bool flag, FirewareType type)
        {
            Service.UpdateFireware(flag, type);
        }

        public static bool GetUpgrageProgress(FirewareType type)
        {
            return Service.GetUpgrageProgress(type);
        }

        public static void RecordFirewareVersion()
        {
            Service.RecordFirewareVersion();
        }

        public static int GetFirewareVersion(FirewareType type)
        {
            return Service.GetFirewareVersion(type);
        }

        public static string GetJoystickName()
        {
            return Service.GetJoystickName();
        }

        public static bool GetEnableJoystickReport()
        {
            return Service.GetEnableJoystickReport();
        }

        public static void SetEnableJoystickReport(bool flag)
        {
            Service.SetEnableJoystickReport(flag);
        }

        public static PCIType GetPCIType()
        {
            return Service.GetPCIType();
        }
    }
}
