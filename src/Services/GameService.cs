/*
 * Forwards app queries by package name to an IGameService created on the first call. These are
 * whether an app is installed and starting it. The service is the Android implementation on
 * Android and the Windows one elsewhere. The instance is cached in _service and reused for every
 * later call.
 */
using UnityEngine;

namespace Services
{
    /// <summary>
    /// 游戏服务: hands on to the platform's game service, the Android one on the device.
    /// </summary>
    public static class GameService
    {
        private static IGameService _service;

        private static IGameService Service
        {
            get
            {
                if (_service == null)
                {
                    if (Application.platform == RuntimePlatform.Android)
                    {
                        _service = new AndroidGameService();
                    }
                    else
                    {
                        _service = new WindowsGameService();
                    }
                }
                return _service;
            }
        }

        public static bool GetApplicationInstalledByPackageName(string packageName)
        {
            return Service.GetApplicationInstalledByPackageName(packageName);
        }

        public static void StartApplication(string packageName)
        {
            Service.StartApplication(packageName);
        }
    }
}
