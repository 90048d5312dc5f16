using DorvaRo;

/// <summary>
/// Firmware is addressed per FirewareType, and MCU and BLE versions are set together as ints.
/// CheckFirewareUpdate and RecordFirewareVersion return void, so their results cannot be read from
/// the call itself.
/// </summary>
public interface IFirewareService : IService
{
    /// <summary>
    /// 升级固件
    /// </summary>
    /// <param name="forced">强制更新标志</param>
    /// <param name="type">要升级固件的类型</param>
    void UpdateFireware(bool forced, FirewareType type);
    /// <summary>
    /// 从服务端检查固件是否有新版本
    /// </summary>
    /// <returns></returns>
    void CheckFirewareUpdate();

    /// <summary>
    /// 获取升级进度
    /// </summary>
    /// <returns></returns>
    bool GetUpgrageProgress(FirewareType type);

    /// <summary>
    /// 保存固件版本到本地
    /// </summary>
    void RecordFirewareVersion();

    /// <summary>
    /// 设置固件版本
    /// </summary>
    /// <param name="mcuVersion"></param>
    /// <param name="bleVersion"></param>
    void SetFirewareVersion(int mcuVersion, int bleVersion);

    /// <summary>
    /// 获取固件的版本
    /// </summary>
    /// <param name="type">要获取固件的类型</param>
    /// <returns>固件版本号</returns>
    int GetFirewareVersion(FirewareType type);

    /// <summary>
    /// 获取遥操手柄名称
    /// </summary>
    /// <returns></returns>
    string GetJoystickName();

    /// <summary>
    /// 允许手柄数据上报
    /// </summary>
    /// <returns></returns>
    bool GetEnableJoystickReport();

    /// <summary>
    /// 设置是否允许手柄数据上报
    /// </summary>
    /// <returns></returns>
    void SetEnableJoystickReport(bool flag);
    /// <summary>
    /// 获取设备型号
    /// </summary>
    /// <returns></returns>
    PCIType GetPCIType();
}
