using DorvaRo;

/// <summary>
/// Both members identify the application only by its package name.
/// </summary>
public interface IGameService : IService
{
    /// <summary>
    /// 查询应用是否已经安装
    /// </summary>
    bool GetApplicationInstalledByPackageName(string packageName);
    /// <summary>
    /// 启动应用
    /// </summary>
    /// <param name="packageName">包名</param>
    void StartApplication(string packageName);
}
