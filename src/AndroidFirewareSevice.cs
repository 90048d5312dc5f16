/// <summary>
/// Android 固件服务
/// </summary>
public sealed class AndroidFirewareSevice : AndroidServiceBase, IFirewareService, IService
{
    /// <summary>
    /// The Java class whose static firmware methods this service calls, handed to the base
    /// constructor.
    /// </summary>
    private const string JavaClassName = "com.velnelor.mj.unity.UnityFirewareBusiness";

    private int _mcuVersion;
    private int _bleVersion;

    public AndroidFirewareSevice() : base(JavaClassName)
    {
        // -1 marks a version that has not been recorded yet; MCUVersion and BLEVersion return -1
        // until SetFirewareVersion is called.
        _mcuVersion = -1;
        _bleVersion = -1;
    }

    public int MCUVersion
    {
        // Returns the cached value from SetFirewareVersion and makes no Java call, unlike
        // GetFirewareVersion.
        get { return _mcuVersion; }
    }

    public int BLEVersion
    {
        get { return _bleVersion; }
    }

    public void CheckFirewareUpdate()
    {
        JavaObject.CallStatic("checkFirewareUpdate");
    }

    public bool GetUpgrageProgress(FirewareType type)
    {
        // FirewareType crosses to Java as its int value; the bool result is returned unchanged.
        return JavaObject.CallStatic<bool>("getUpgradeProgress", (int)type);
    }

    public void RecordFirewareVersion()
    {
        JavaObject.CallStatic("recordFirewareVersion");
    }

    public void UpdateFireware(bool forced, FirewareType type)
    {
        // forced and the firmware type are both passed through; the type goes as its int value.
        JavaObject.CallStatic("updateFireware", forced, (int)type);
    }

    public void SetFirewareVersion(int mcuVersion, int bleVersion)
    {
        // Only the C# cache is updated; nothing is sent to Java.
        _mcuVersion = mcuVersion;
        _bleVersion = bleVersion;
    }

    public int GetFirewareVersion(FirewareType type)
    {
        // Asks Java every time, so this can differ from the cached MCUVersion or BLEVersion.
        return JavaObject.CallStatic<int>("getFirewareVersion", (int)type);
    }

    public string GetJoystickName()
    {
        return JavaObject.CallStatic<string>("getJoystickName");
    }

    public bool GetEnableJoystickReport()
    {
        return JavaObject.CallStatic<bool>("getEnableJoystickReport");
    }

    public void SetEnableJoystickReport(bool flag)
    {
        JavaObject.CallStatic("setEnableJoystickReport", flag);
    }

    public PCIType GetPCIType()
    {
        // The Java int is cast straight to PCIType, with no check that it names a defined member.
        return (PCIType)JavaObject.CallStatic<int>("getPCIType");
    }
}
