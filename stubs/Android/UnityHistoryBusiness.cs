// Stands in for the device's Java class com.velnelor.mj.unity.UnityHistoryBusiness: the play
// history, kept in a JSON file in the device's storage and read by page, which the program's
// AndroidHistoryService asks.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Android
{
    /// <summary>
    /// Records are the program's history records as JSON (type 0 local, 1 online). A local record
    /// is found by its play URL (the file's path) or its title, an online one by its video id; a
    /// new record of the same video replaces the old one.
    /// </summary>
    public static class UnityHistoryBusiness
    {
        private static readonly object _lock = new object();

        /// <summary>
        /// Adds or replaces a record.
        /// </summary>
        public static void writeToHistory(string json)
        {
            JObject record = JObject.Parse(json);
            int type = (int?)record["type"] ?? 0;
            string key = Key(record, type);
            lock (_lock)
            {
                List<JObject> records = Load();
                records.RemoveAll(r => ((int?)r["type"] ?? 0) == type && Key(r, type) == key);
                records.Insert(0, record);
                Save(records);
            }
        }

        /// <summary>
        /// The record of that video as JSON; null when there is none.
        /// </summary>
        public static string readFromHistory(string value, int type)
        {
            lock (_lock)
            {
                foreach (JObject record in Load())
                {
                    if (((int?)record["type"] ?? 0) != type)
                    {
                        continue;
                    }
                    bool found = type == 0
                        ? value == (string)record["videoPlayUrl"] || value == (string)record["videoTitle"]
                        : value == (string)record["videoId"];
                    if (found)
                    {
                        return record.ToString(Formatting.None);
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Reports every record of that type (2 for all), newest first.
        /// </summary>
        public static void readAllFromHistory(int type)
        {
            List<JObject> records;
            lock (_lock)
            {
                records = Sorted(Load()).Where(r => type == 2 || ((int?)r["type"] ?? 0) == type).ToList();
            }
            Send(records, records.Count);
        }

        /// <summary>
        /// Reports one page (pages count from 1) of all records, newest first, with the total.
        /// </summary>
        public static void queryCinemaHistory(int page, int count)
        {
            List<JObject> records;
            lock (_lock)
            {
                records = Sorted(Load());
            }
            int skip = Math.Max(0, page - 1) * Math.Max(0, count);
            Send(records.Skip(skip).Take(Math.Max(0, count)).ToList(), records.Count);
        }

        private static void Send(List<JObject> records, int total)
        {
            JObject list = new JObject();
            list["status"] = "1";
            list["status_msg"] = string.Empty;
            list["total"] = total.ToString();
            list["data"] = new JArray(records);
            Device.Report("sendHistoryJSONObject", list.ToString(Formatting.None));
        }

        private static string Key(JObject record, int type)
        {
            if (type == 0)
            {
                string url = (string)record["videoPlayUrl"];
                return string.IsNullOrEmpty(url) ? (string)record["videoTitle"] : url;
            }
            return (string)record["videoId"];
        }

        private static List<JObject> Sorted(List<JObject> records)
        {
            // A stable sort keeps the newest write first among equal timestamps.
            return records.OrderByDescending(r => (long?)r["playTimestamp"] ?? 0L).ToList();
        }

        private static string FilePath()
        {
            return Path.Combine(Device.StorageFolder, "history", "history.json");
        }

        private static List<JObject> Load()
        {
            string path = FilePath();
            if (!File.Exists(path))
            {
                return new List<JObject>();
            }
            return JArray.Parse(File.ReadAllText(path)).OfType<JObject>().ToList();
        }

        private static void Save(List<JObject> records)
        {
            string path = FilePath();
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, new JArray(records).ToString(Formatting.Indented));
        }
    }
}
