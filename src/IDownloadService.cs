using Debug = UnityEngine.Debug;

/// <summary>
/// Items are identified by type, id, title and download URL. The redirect passes the same four
/// values to GetDownloadState and GetDownloadedDataURL. Several members return void, so their
/// results cannot be read from the call itself.
/// </summary>
public interface IDownloadService : IService
{
    /// <summary>
    /// 开始下载
    /// </summary>
    /// <param name="data">下载数据</param>
    void StartDownload(DownloadData data);

    /// <summary>
    /// 暂停下载
    /// </summary>
    /// <param name="data">下载数据</param>
    void PauseDownload(DownloadData data);

    /// <summary>
    /// 删除下载
    /// </summary>
    /// <param name="data">下载数据</param>
    void DeleteDownload(DownloadData data);

    /// <summary>
    /// 获取下载信息
    /// </summary>
    void GetDownloadInfo();

    /// <summary>
    /// 获取下载状态
    /// </summary>
    /// <param name="downloadURL"></param>
    DownloadStateType GetDownloadState(int type, string id, string title, string downloadURL);

    /// <summary>
    /// 获取下载完成路径
    /// </summary>
    /// <param name="type">类型</param>
    /// <param name="id">id</param>
    /// <param name="title">标题</param>
    /// <param name="downloadURL">URL</param>
    /// <returns>存储路径</returns>
    string GetDownloadedDataURL(int type, string id, string title, string downloadURL);

    /// <summary>
    /// 获取游戏下载状态
    /// </summary>
    /// <param name="downloadURL"></param>
    GameDownloadStateType GetGameDownloadState(int resType, string resTitle, string downloadURL, string packageName, int versionCode);

    /// <summary>
    /// 获取具体资源的下载文件夹路径
    /// </summary>
    /// <param name="resType">资源类型</param>
    /// <returns>资源的下载文件路径</returns>
    string GetDownloadFolderPath(int resType);

    /// <summary>
    /// 全部开始下载
    /// </summary>
    void StartAll();

    /// <summary>
    /// 全部暂停下载
    /// </summary>
    void StopAll();

    /// <summary>
    /// 获取全部下载
    /// </summary>
    void GetAllDownload();
}
