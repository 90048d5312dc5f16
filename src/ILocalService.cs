public interface ILocalService : IService
{
    /// <summary>
    /// 获取视频数据
    /// </summary>
    void GetVideoData();
    /// <summary>
    /// 删除本地文件
    /// </summary>
    /// <param name="path">路径</param>
    /// <returns>删除结果是否成功</returns>
    bool DeleteFile(string path);
    /// <summary>
    /// 获取视频类型
    /// </summary>
    /// <param name="videoPath">视频路径</param>
    void GetVideoType(string videoPath);
    /// <summary>
    /// 获取飞屏数据
    /// </summary>
    void GetFlyScreenData();
    /// <summary>
    /// 获取飞屏视频类型
    /// </summary>
    /// <param name="videoPath">视频路径</param>
    void GetFlyScreenType(string videoPath);
    /// <summary>
    /// 获取飞屏快进
    /// </summary>
    /// <param name="url">视频路径</param>
    void GetFlyScreenForward(string url);
    /// <summary>
    /// 获取飞屏快退
    /// </summary>
    void GetFlyScreenBack();
    /// <summary>
    /// 初始化飞屏服务
    /// </summary>
    void InitFlyScreen();
    /// <summary>
    /// 刷新设备列表
    /// </summary>
    void FreshDevices();
    /// <summary>
    /// 获取电脑端数据
    /// </summary>
    /// <param name="id">电脑ID</param>
    void GetDeviceResources(string id, bool flag);
    /// <summary>
    /// 检查Sokect
    /// </summary>
    /// <param name="ip">IP地址</param>
    void CheckSokect(string ip);
    /// <summary>
    /// 获取飞屏是否连接
    /// </summary>
    /// <returns></returns>
    bool GetFlyScreenCurrent();
    /// <summary>
    /// 获取设备URL
    /// </summary>
    /// <returns></returns>
    string GetDeviceURL();
}
