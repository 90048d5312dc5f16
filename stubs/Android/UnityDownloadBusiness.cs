// Stands in for the device's Java class com.velnelor.mj.unity.UnityDownloadBusiness: the download
// manager, which fetches URLs into the device's storage and reports progress and completion
// through the program's callback proxy; the program's AndroidDownloadService calls it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Android
{
    /// <summary>
    /// Download states as the device reports them: 0 not downloaded, 1 connecting, 2 downloading,
    /// 3 paused, 4 downloaded, 5 failed. Game states: 0 not downloaded, 2 installable, 3 installed
    /// (playable), 5 downloading. Files go to download/type{TYPE}/ in the storage folder, named by
    /// the title and the URL's extension; a .zip archive (a tour) is unpacked into a folder named by
    /// the title. The list of downloads is kept in download/downloads.json.
    /// </summary>
    public static class UnityDownloadBusiness
    {
        private const int StateUnload = 0;
        private const int StateConnecting = 1;
        private const int StateDownloading = 2;
        private const int StatePause = 3;
        private const int StateDownloaded = 4;
        private const int StateError = 5;

        private const int GameUnload = 0;
        private const int GameInstall = 2;
        private const int GamePlay = 3;
        private const int GameDownloading = 5;

        /// <summary>
        /// Least time between two progress reports of one download.
        /// </summary>
        private static readonly TimeSpan ReportInterval = TimeSpan.FromMilliseconds(250);

        /// <summary>
        /// The device's bandwidth: one chunk of this many bytes each ChunkTime (320 KB/s).
        /// </summary>
        private const int ChunkSize = 16384;
        private static readonly TimeSpan ChunkTime = TimeSpan.FromMilliseconds(50);

        private static readonly object _lock = new object();
        private static readonly HttpClient _http = new HttpClient();
        private static readonly Dictionary<string, CancellationTokenSource> _running = new Dictionary<string, CancellationTokenSource>();

        public static void startDownload(string json)
        {
            JObject data = JObject.Parse(json);
            JObject entry;
            lock (_lock)
            {
                List<JObject> entries = Load();
                entry = Find(entries, (string)data["res_id"]);
                if (entry == null)
                {
                    entry = data;
                    entries.Add(entry);
                }
                if ((int?)entry["state"] == StateDownloaded || _running.ContainsKey((string)entry["res_id"]))
                {
                    return;
                }
                entry["file_path"] = getDownloadFilePath((int?)entry["type"] ?? 0, (string)entry["res_id"], (string)entry["title"], (string)entry["download_url"]);
                entry["state"] = StateConnecting;
                entry["current"] = 0L;
                Save(entries);
                Start(entry);
            }
            SendDownloading();
        }

        public static void pauseDownload(string json)
        {
            string resId = (string)JObject.Parse(json)["res_id"];
            lock (_lock)
            {
                List<JObject> entries = Load();
                JObject entry = Find(entries, resId);
                if (entry == null || (int?)entry["state"] == StateDownloaded)
                {
                    return;
                }
                Cancel(resId);
                entry["state"] = StatePause;
                Save(entries);
            }
            SendDownloading();
        }

        /// <summary>
        /// Stops a download and deletes it with its file.
        /// </summary>
        public static void deleteDownload(string json)
        {
            string resId = (string)JObject.Parse(json)["res_id"];
            lock (_lock)
            {
                List<JObject> entries = Load();
                JObject entry = Find(entries, resId);
                if (entry == null)
                {
                    return;
                }
                Cancel(resId);
                // A run under way deletes its own part file when it sees the cancel.
                TryDelete((string)entry["file_path"]);
                entries.Remove(entry);
                Save(entries);
            }
            SendDownloading();
        }

        /// <summary>
        /// Resumes every paused or failed download.
        /// </summary>
        public static void startAll()
        {
            lock (_lock)
            {
                List<JObject> entries = Load();
                foreach (JObject entry in entries)
                {
                    int state = (int?)entry["state"] ?? StateUnload;
                    if (state != StateDownloaded && !_running.ContainsKey((string)entry["res_id"]))
                    {
                        entry["state"] = StateConnecting;
                        Start(entry);
                    }
                }
                Save(entries);
            }
            SendDownloading();
        }

        /// <summary>
        /// Pauses every download under way.
        /// </summary>
        public static void stopAll()
        {
            lock (_lock)
            {
                List<JObject> entries = Load();
                foreach (JObject entry in entries)
                {
                    if (_running.ContainsKey((string)entry["res_id"]))
                    {
                        Cancel((string)entry["res_id"]);
                        entry["state"] = StatePause;
                    }
                }
                Save(entries);
            }
            SendDownloading();
        }

        /// <summary>
        /// Reports the downloaded list.
        /// </summary>
        public static void getDownloadInfoData()
        {
            JArray list = new JArray();
            lock (_lock)
            {
                foreach (JObject entry in Load().Where(e => (int?)e["state"] == StateDownloaded))
                {
                    JObject item = Copy(entry, "type", "res_id", "title", "icon_url", "download_url", "file_path", "duration",
                        "size", "package_name", "versioncode", "video_dimension", "is_panorama");
                    item["is4k"] = entry["is4K"] ?? entry["is4k"];
                    list.Add(item);
                }
            }
            Device.Report("sendDownloadedJSONArray", list.ToString(Formatting.None));
        }

        /// <summary>
        /// Reports the list of downloads not finished yet.
        /// </summary>
        public static void getAllDownload()
        {
            SendDownloading();
        }

        public static int getDownloadState(int type, string id, string title, string downloadURL)
        {
            lock (_lock)
            {
                JObject entry = Find(Load(), id);
                if (entry != null)
                {
                    return (int?)entry["state"] ?? StateUnload;
                }
            }
            string path = getDownloadFilePath(type, id, title, downloadURL);
            return File.Exists(path) || Directory.Exists(path) ? StateDownloaded : StateUnload;
        }

        public static int getGameDownloadState(int resType, string resTitle, string downloadURL, string packageName, int versionCode)
        {
            if (UnityGameBusiness.apkHasInstalled(packageName))
            {
                return GamePlay;
            }
            lock (_lock)
            {
                foreach (JObject entry in Load())
                {
                    if ((string)entry["download_url"] == downloadURL)
                    {
                        return (int?)entry["state"] == StateDownloaded ? GameInstall : GameDownloading;
                    }
                }
            }
            return File.Exists(getDownloadFilePath(resType, null, resTitle, downloadURL)) ? GameInstall : GameUnload;
        }

        /// <summary>
        /// Where the file of that download is (or will be) kept.
        /// </summary>
        public static string getDownloadFilePath(int type, string id, string title, string downloadURL)
        {
            string name = string.IsNullOrEmpty(title) ? id : title;
            foreach (char c in Path.GetInvalidFileNameChars())
            {
                name = (name ?? string.Empty).Replace(c, '_');
            }
            string extension = string.Empty;
            Uri uri;
            if (!string.IsNullOrEmpty(downloadURL) && Uri.TryCreate(downloadURL, UriKind.Absolute, out uri))
            {
                extension = Path.GetExtension(uri.AbsolutePath);
            }
            if (IsArchive(downloadURL))
            {
                extension = string.Empty;
            }
            return Path.Combine(FolderOf(type), name + extension);
        }

        /// <summary>
        /// The folder of that resource type, made when missing.
        /// </summary>
        public static string getDownloadFolderPath(int resType)
        {
            string folder = FolderOf(resType);
            Directory.CreateDirectory(folder);
            return folder;
        }

        private static string FolderOf(int type)
        {
            return Path.Combine(Device.StorageFolder, "download", "type" + type);
        }

        /// <summary>
        /// Fetches the entry's URL on another thread (the lock is held by the caller).
        /// </summary>
        private static void Start(JObject entry)
        {
            string resId = (string)entry["res_id"];
            string url = (string)entry["download_url"];
            string path = (string)entry["file_path"];
            CancellationTokenSource cancel = new CancellationTokenSource();
            _running[resId] = cancel;
            Task.Run(() => Fetch(resId, url, path, cancel));
        }

        /// <summary>
        /// One run of a download; a paused and resumed download starts again in a new run, with
        /// its own part file.
        /// </summary>
        private static async Task Fetch(string resId, string url, string path, CancellationTokenSource run)
        {
            CancellationToken token = run.Token;
            string part = path + "." + Guid.NewGuid().ToString("N") + ".part";
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                using (HttpResponseMessage response = await _http.GetAsync(url, HttpCompletionOption.ResponseHeadersRead, token))
                {
                    response.EnsureSuccessStatusCode();
                    long total = response.Content.Headers.ContentLength ?? -1L;
                    Update(resId, run, StateDownloading, 0L, total);
                    using (Stream input = await response.Content.ReadAsStreamAsync(token))
                    using (FileStream output = File.Create(part))
                    {
                        byte[] buffer = new byte[ChunkSize];
                        long current = 0L;
                        DateTime lastReport = DateTime.UtcNow;
                        int read;
                        while ((read = await input.ReadAsync(buffer, 0, buffer.Length, token)) > 0)
                        {
                            await output.WriteAsync(buffer, 0, read, token);
                            current += read;
                            await Task.Delay(ChunkTime, token);
                            if (DateTime.UtcNow - lastReport >= ReportInterval)
                            {
                                lastReport = DateTime.UtcNow;
                                Update(resId, run, StateDownloading, current, total);
                            }
                        }
                        total = current;
                    }
                    if (IsArchive(url))
                    {
                        ZipFile.ExtractToDirectory(part, path, true);
                        TryDelete(part);
                    }
                    else
                    {
                        File.Move(part, path, true);
                    }
                    Finish(resId, run, StateDownloaded, total);
                }
            }
            catch (OperationCanceledException)
            {
                // Paused or deleted: the state was set by the caller.
                TryDelete(part);
            }
            catch (Exception ex)
            {
                UnityEngine.Debug.LogWarning("Device: download of " + url + " failed: " + ex.Message);
                TryDelete(part);
                Finish(resId, run, StateError, -1L);
            }
        }

        private static bool IsArchive(string url)
        {
            Uri uri;
            return Uri.TryCreate(url ?? string.Empty, UriKind.Absolute, out uri) && Path.GetExtension(uri.AbsolutePath).ToLowerInvariant() == ".zip";
        }

        /// <summary>
        /// Installs the app of a finished game download: what the launcher does when the user
        /// confirmed the install and left the headset.
        /// </summary>
        internal static void Install(string resId)
        {
            string packageName;
            lock (_lock)
            {
                JObject entry = Find(Load(), resId);
                if (entry == null || (int?)entry["state"] != StateDownloaded)
                {
                    return;
                }
                packageName = (string)entry["package_name"];
            }
            Device.InstallPackage(packageName, true);
            Device.Note("installed " + packageName);
        }

        private static void Update(string resId, CancellationTokenSource run, int state, long current, long total)
        {
            lock (_lock)
            {
                if (!IsRunning(resId, run))
                {
                    return;
                }
                List<JObject> entries = Load();
                JObject entry = Find(entries, resId);
                if (entry == null)
                {
                    return;
                }
                entry["state"] = state;
                entry["current"] = current;
                entry["total"] = total;
                Save(entries);
            }
            SendDownloading();
        }

        private static void Finish(string resId, CancellationTokenSource run, int state, long total)
        {
            JObject entry;
            lock (_lock)
            {
                if (!IsRunning(resId, run))
                {
                    return;
                }
                _running.Remove(resId);
                List<JObject> entries = Load();
                entry = Find(entries, resId);
                if (entry == null)
                {
                    return;
                }
                entry["state"] = state;
                if (total >= 0)
                {
                    entry["current"] = total;
                    entry["total"] = total;
                    entry["size"] = Megabytes(total);
                }
                Save(entries);
            }
            SendDownloading();
            if (state == StateDownloaded)
            {
                JObject completed = new JObject();
                completed["type"] = entry["type"];
                completed["res_id"] = resId;
                Device.Report("sendDownloadCompleted", completed.ToString(Formatting.None));
            }
        }

        private static void SendDownloading()
        {
            JArray list = new JArray();
            lock (_lock)
            {
                foreach (JObject entry in Load().Where(e => (int?)e["state"] != StateDownloaded))
                {
                    JObject item = Copy(entry, "type", "res_id", "title", "icon_url", "download_url", "package_name");
                    long current = (long?)entry["current"] ?? 0L;
                    long total = (long?)entry["total"] ?? -1L;
                    item["size"] = total >= 0 ? Megabytes(total) : (string)entry["size"];
                    item["current_size"] = Megabytes(current);
                    item["download_progress"] = total > 0 ? (int)(current * 100 / total) : 0;
                    item["download_status"] = (int?)entry["state"] ?? StateUnload;
                    list.Add(item);
                }
            }
            Device.Report("sendDownloadingJSONArray", list.ToString(Formatting.None));
        }

        /// <summary>
        /// Whether that run is still the download's current one (not paused, deleted or
        /// restarted).
        /// </summary>
        private static bool IsRunning(string resId, CancellationTokenSource run)
        {
            CancellationTokenSource current;
            return _running.TryGetValue(resId, out current) && current == run;
        }

        private static void Cancel(string resId)
        {
            CancellationTokenSource cancel;
            if (_running.TryGetValue(resId, out cancel))
            {
                _running.Remove(resId);
                cancel.Cancel();
            }
        }

        private static JObject Find(List<JObject> entries, string resId)
        {
            return entries.FirstOrDefault(e => (string)e["res_id"] == resId);
        }

        private static JObject Copy(JObject entry, params string[] names)
        {
            JObject item = new JObject();
            foreach (string name in names)
            {
                item[name] = entry[name] != null ? entry[name].DeepClone() : JValue.CreateNull();
            }
            return item;
        }

        private static string Megabytes(long bytes)
        {
            return (bytes / 1024f / 1024f).ToString("0.00", CultureInfo.InvariantCulture) + "M";
        }

        private static void TryDelete(string path)
        {
            try
            {
                if (!string.IsNullOrEmpty(path) && File.Exists(path))
                {
                    File.Delete(path);
                }
                else if (!string.IsNullOrEmpty(path) && Directory.Exists(path))
                {
                    Directory.Delete(path, true);
                }
            }
            catch (IOException)
            {
            }
        }

        private static string ListPath()
        {
            return Path.Combine(Device.StorageFolder, "download", "downloads.json");
        }

        private static List<JObject> Load()
        {
            string path = ListPath();
            if (!File.Exists(path))
            {
                return new List<JObject>();
            }
            return JArray.Parse(File.ReadAllText(path)).OfType<JObject>().ToList();
        }

        private static void Save(List<JObject> entries)
        {
            string path = ListPath();
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, new JArray(entries).ToString(Formatting.Indented));
        }
    }
}
