/*
 * Gives the rest of the program one static entry point for downloads and forwards every call
 * unchanged to an IDownloadService. The service is created on first use: the Android
 * implementation when running on Android, and the Windows one on every other platform, including
 * the editor. The same instance is then reused. The list requests return nothing, and their
 * results arrive later through callbacks.
 */
using UnityEngine;

namespace Services
{
    /// <summary>
    /// 下载服务: hands on to the platform's download service, the Android one on the device.
    /// </summary>
    public static class DownloadService
    {
        private static IDownloadService _service;

        private static IDownloadService Service
        {
            get
            {
                // The platform check runs only once, on the first call of any method. After that
                // _service is never reset.
                if (_service == null)
                {
                    if (Application.platform == RuntimePlatform.Android)
                    {
                        _service = new AndroidDownloadService();
                    }
                    else
                    {
                        _service = new WindowsDownloadService();
                    }
                }
                return _service;
            }
        }

        /// <summary>
        /// Start, pause and delete return no result. A state change has to be read back with
        /// GetDownloadState or the list requests.
        /// </summary>
        public static void StartDownload(DownloadData data)
        {
            Service.StartDownload(data);
        }

        public static void PauseDownload(DownloadData data)
        {
            Service.PauseDownload(data);
        }

        public static void DeleteDownload(DownloadData data)
        {
            Service.DeleteDownload(data);
        }

        /// <summary>
        /// The downloaded list comes back through AndroidCallback.DownloadedCallback.
        /// </summary>
        public static void GetDownloadInfo()
        {
            Service.GetDownloadInfo();
        }

        /// <summary>
        /// The list of downloads under way comes back through AndroidCallback.DownloadingCallback.
        /// </summary>
        public static void GetAllDownload()
        {
            Service.GetAllDownload();
        }

        public static DownloadStateType GetDownloadState(int type, string id, string title, string downloadURL)
        {
            return Service.GetDownloadState(type, id, title, downloadURL);
        }

        public static GameDownloadStateType GetGameDownloadState(int resType, string resTitle, string downloadURL, string packageName, int versionCode)
        {
            return Service.GetGameDownloadState(resType, resTitle, downloadURL, packageName, versionCode);
        }

        /// <summary>
        /// 下载文件的存储路径
        /// </summary>
        public static string GetDownloadedDataURL(int type, string id, string title, string downloadURL)
        {
            return Service.GetDownloadedDataURL(type, id, title, downloadURL);
        }

        /// <summary>
        /// 某类资源的下载文件夹
        /// </summary>
        public static string GetDownloadFolderPath(RoamDownloadType resType)
        {
            // The enum is handed to the service as its int value, so the service only ever sees
            // the numeric type.
            return Service.GetDownloadFolderPath((int)resType);
        }
    }
}
