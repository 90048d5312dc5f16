namespace DorvaRo
{
    /// <summary>
    /// The lists of the local page: videos on the device, downloads running, downloads done, and
    /// the files of a casting computer.
    /// </summary>
    public enum LocalType
    {
        local, //本地视频
        download, //下载中
        downloaded, //已下载
        fly, //飞屏
    }
}
