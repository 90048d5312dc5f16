using Services;

/// <summary>
/// window game service
/// </summary>
public sealed class WindowsGameService : WindowsServiceBase, IGameService
{
    /// <summary>
    /// Return whether the application is installed
    /// </summary>
    /// <param name="packageName"></param>
    /// <returns></returns>
    public bool GetApplicationInstalledByPackageName(string packageName)
    {
        // Reports every package, including a null or empty name, as installed.
        return true;
    }

    /// <summary>
    /// Start Game
    /// </summary>
    /// <param name="packageName"></param>
    public void StartApplication(string packageName)
    {
    }
}
