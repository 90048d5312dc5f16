using System;

namespace DorvaRo
{
    /// <summary>
    /// Small helpers for the pages.
    /// </summary>
    public static class UtilsTools
    {
        private static readonly DateTime _epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// The current time in milliseconds since 1970-01-01 UTC, the unit of the server's times
        /// such as a live broadcast's live_end_time.
        /// </summary>
        public static long getMillTime()
        {
            return (long)(DateTime.UtcNow - _epoch).TotalMilliseconds;
        }

        /// <summary>
        /// Milliseconds as hours, minutes and seconds, e.g. 5400000 gives "01:30:00".
        /// </summary>
        public static string FormatLongToTimeStr(long millis)
        {
            long seconds = millis / 1000;
            return string.Format("{0:D2}:{1:D2}:{2:D2}", seconds / 3600, seconds / 60 % 60, seconds % 60);
        }

        /// <summary>
        /// Text longer than maxNum characters is cut to its first maxNum characters followed by
        /// "...", e.g. ("长城日出全景视频", 4) gives "长城日出..."; null gives an empty text.
        /// </summary>
        public static string FormatStringByMaxNum(string str, int maxNum)
        {
            if (str == null)
            {
                return string.Empty;
            }
            if (maxNum > 0 && str.Length > maxNum)
            {
                return str.Substring(0, maxNum) + "...";
            }
            return str;
        }
    }
}
