using Services;

/// <summary>
/// windows download service
/// </summary>
public sealed class WindowsDownloadService : WindowsServiceBase, IDownloadService
{
    /// <summary>
    /// Delete Download
    /// </summary>
    /// <param name="data"></param>
    public void DeleteDownload(DownloadData data)
    {
    }

    /// <summary>
    /// Get Downloaded Path
    /// </summary>
    /// <param name="type"></param>
    /// <param name="id"></param>
    /// <param name="title"></param>
    /// <param name="downloadURL"></param>
    /// <returns></returns>
    public string GetDownloadedDataURL(int type, string id, string title, string downloadURL)
    {
        return string.Empty;
    }

    /// <summary>
    /// Get Download Folder Path
    /// </summary>
    /// <param name="resType"></param>
    /// <returns></returns>
    public string GetDownloadFolderPath(int resType)
    {
        return string.Empty;
    }

    public void GetDownloadInfo()
    {
        // Builds 11 sample items. count advances five times per item, so item 0 gets res_id 0,
        // title 测试1, icon 图片地址2, file 文件路径3 and package 游戏包名4. Item 1 then starts at res_id 5.
        DownloadedData[] data = new DownloadedData[11];
        int count = 0;
        for (int i = 0; i < data.Length; i++)
        {
            data[i] = new DownloadedData();
            data[i].type = 1;
            data[i].res_id = (count++).ToString();
            data[i].title = "测试" + (count++);
            data[i].icon_url = "图片地址" + (count++);
            data[i].file_path = "文件路径" + (count++);
            data[i].duration = 100002;
            data[i].size = "20.0M";
            data[i].package_name = "游戏包名" + (count++);
            data[i].is4k = 1;
        }
        // Invokes DownLoadedCallback directly with no null check, so it must be assigned before
        // calling. The payload is a JSON array keyed by DownloadedData field names.
        WindowsProxy.Instance.DownLoadedCallback(JsonFx.Json.JsonWriter.Serialize(data));
    }

    /// <summary>
    /// Get Download State
    /// </summary>
    /// <param name="type"></param>
    /// <param name="id"></param>
    /// <param name="title"></param>
    /// <param name="downloadURL"></param>
    /// <returns></returns>
    public DownloadStateType GetDownloadState(int type, string id, string title, string downloadURL)
    {
        // Always reports not downloaded, whatever the arguments.
        return DownloadStateType.Unload;
    }

    /// <summary>
    /// Get Game Download State
    /// </summary>
    /// <param name="resType"></param>
    /// <param name="resTitle"></param>
    /// <param name="downloadURL"></param>
    /// <param name="packageName"></param>
    /// <param name="versionCode"></param>
    /// <returns></returns>
    public GameDownloadStateType GetGameDownloadState(int resType, string resTitle, string downloadURL, string packageName, int versionCode)
    {
        return GameDownloadStateType.Unload;
    }

    /// <summary>
    /// Pause Download
    /// </summary>
    /// <param name="data"></param>
    public void PauseDownload(DownloadData data)
    {
    }

    /// <summary>
    /// Start Download
    /// </summary>
    /// <param name="data"></param>
    public void StartDownload(DownloadData data)
    {
    }




    public void StartAll()
    {
    }

    public void StopAll()
    {
    }

    public void GetAllDownload()
    {

    }
}
