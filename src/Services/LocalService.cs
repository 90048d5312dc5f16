using UnityEngine;

namespace Services
{
    /// <summary>
    /// 本地资源服务: hands on to the local service, the Android one on the device. There is no
    /// Windows local service, so off the device there is none and the calls do nothing.
    /// </summary>
    public static class LocalService
    {
        private static ILocalService _service;

        private static ILocalService Service
        {
            get
            {
                if (_service == null && Application.platform == RuntimePlatform.Android)
                {
                    _service = new AndroidLocalService();
                }
                return _service;
            }
        }

        /// <summary>
        /// The videos come back through AndroidCallback.LocalVideoCallback.
        /// </summary>
        public static void GetVideoData()
        {
            if (Service != null)
            {
                Service.GetVideoData();
            }
        }

        /// <summary>
        /// The type comes back through AndroidCallback.LocalVideoTypeCallback.
        /// </summary>
        public static void GetVideoType(string videoPath)
        {
            if (Service != null)
            {
                Service.GetVideoType(videoPath);
            }
        }

        public static bool DeleteFile(string path)
        {
            return Service != null && Service.DeleteFile(path);
        }

        /// <summary>
        /// The devices come back through AndroidCallback.FlyScreenDevicesCallback.
        /// </summary>
        public static void FreshDevices()
        {
            if (Service != null)
            {
                Service.FreshDevices();
            }
        }

        /// <summary>
        /// Opens a fly-screen device from its root; its files come back through
        /// AndroidCallback.FlyScreenDeviceRourcesCallback.
        /// </summary>
        public static void GetDeviceResources(string id)
        {
            if (Service != null)
            {
                Service.GetDeviceResources(id, true);
            }
        }

        public static void GetFlyScreenForward(string url)
        {
            if (Service != null)
            {
                Service.GetFlyScreenForward(url);
            }
        }

        public static void GetFlyScreenBack()
        {
            if (Service != null)
            {
                Service.GetFlyScreenBack();
            }
        }

        public static bool GetFlyScreenCurrent()
        {
            return Service != null && Service.GetFlyScreenCurrent();
        }

        public static string GetDeviceURL()
        {
            return Service != null ? Service.GetDeviceURL() : string.Empty;
        }

        public static void CheckSokect(string ip)
        {
            if (Service != null)
            {
                Service.CheckSokect(ip);
            }
        }
    }
}
