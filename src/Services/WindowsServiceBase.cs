namespace Services
{
    /// <summary>
    /// Base of the Windows services, the editor's stand-ins for the device's services.
    /// </summary>
    public abstract class WindowsServiceBase
    {
    }
}
