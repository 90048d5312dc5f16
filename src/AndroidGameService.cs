/// <summary>
/// Android 游戏服务
/// </summary>
public sealed class AndroidGameService : AndroidServiceBase, IGameService, IService
{
    private const string JavaClassName = "com.velnelor.mj.unity.UnityGameBusiness";

    public AndroidGameService() : base(JavaClassName)
    {
    }

    public bool GetApplicationInstalledByPackageName(string packageName)
    {
        // Maps to the Java method apkHasInstalled; the bool comes back unchanged.
        return JavaObject.CallStatic<bool>("apkHasInstalled", packageName);
    }

    public void StartApplication(string packageName)
    {
        // Forwards only the package name to the Java method startPlayApk.
        JavaObject.CallStatic("startPlayApk", packageName);
    }
}
