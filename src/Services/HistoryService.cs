/*
 * Reads and writes watch history through an IHistoryService created on first use and kept
 * afterwards: Android's on Android, Windows' on other platforms. Paged reading returns its page
 * through a callback. Single lookups by local name or online id return the HistoryData directly.
 * Local and online history are written by separate methods.
 */
using UnityEngine;

namespace Services
{
    /// <summary>
    /// 历史记录服务: hands on to the platform's history service, the Android one on the device.
    /// </summary>
    public static class HistoryService
    {
        private static IHistoryService _service;

        private static IHistoryService Service
        {
            get
            {
                if (_service == null)
                {
                    if (Application.platform == RuntimePlatform.Android)
                    {
                        _service = new AndroidHistoryService();
                    }
                    else
                    {
                        _service = new WindowsHistoryService();
                    }
                }
                return _service;
            }
        }

        /// <summary>
        /// The page comes back through AndroidCallback.HistoryCallback.
        /// </summary>
        public static void ReadHistoryByPage(int page, int count)
        {
            // page and count pass straight to the service, which decides how pages are numbered.
            Service.ReadHistoryByPage(page, count);
        }

        public static HistoryData ReadLocalHistoryByName(string videoName)
        {
            return Service.ReadLocalHistoryByName(videoName);
        }

        public static HistoryData ReadOnlineHistoryById(string videoID)
        {
            return Service.ReadOnlineHistoryById(videoID);
        }

        public static void WriteLocalHistory(HistoryData data)
        {
            Service.WriteLocalHistory(data);
        }

        public static void WriteOnlineHistroy(HistoryData data)
        {
            Service.WriteOnlineHistroy(data);
        }
    }
}
