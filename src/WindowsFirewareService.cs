using Services;

/// <summary>
/// windows fireware service
/// </summary>
public sealed class WindowsFirewareService : WindowsServiceBase, IFirewareService
{
    public void CheckFirewareUpdate()
    {
        // Fixed sample arguments go through the int overload, which casts them to FirewareType and
        // FirewareUpgradeMode.
        WindowsProxy.Instance.sendFirewareUpdate(2, 3);
    }

    /// <summary>
    /// Get Enable Joystick Report
    /// </summary>
    /// <returns></returns>
    public bool GetEnableJoystickReport()
    {
        return false;
    }

    /// <summary>
    /// Get firewareVersion
    /// </summary>
    /// <param name="type">FirewareType</param>
    /// <returns></returns>
    public int GetFirewareVersion(FirewareType type)
    {
        // Returns the same sample version for every firmware type.
        return 10;
    }

    /// <summary>
    /// Return Joystick Name
    /// </summary>
    /// <returns></returns>
    public string GetJoystickName()
    {
        return string.Empty;
    }

    /// <summary>
    /// Return PCIType
    /// </summary>
    public PCIType GetPCIType()
    {
        return PCIType.GALVETIX5;
    }

    /// <summary>
    /// Get Upgrade Progress
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public bool GetUpgrageProgress(FirewareType type)
    {
        return false;
    }

    /// <summary>
    /// Record Firewarev Version to System
    /// </summary>
    public void RecordFirewareVersion()
    {
    }

    /// <summary>
    /// Set Enable Joystick Report
    /// </summary>
    /// <param name="flag"></param>
    public void SetEnableJoystickReport(bool flag)
    {
    }

    /// <summary>
    /// Set Fireware Version
    /// </summary>
    /// <param name="mcuVersion"></param>
    /// <param name="bleVersion"></param>
    public void SetFirewareVersion(int mcuVersion, int bleVersion)
    {
    }

    /// <summary>
    /// Update Fireware
    /// </summary>
    /// <param name="flag">true:更新  false:稍后再说</param>
    /// <param name="type">FirewareType</param>
    public void UpdateFireware(bool flag, FirewareType type)
    {
        // flag is ignored: even a false flag reports 0.1 progress for the given type.
        WindowsProxy.Instance.sendFirewareUpdateProgress((int)type, 0.1f);
    }
}
