/// <summary>
/// for windows proxy
/// </summary>
public class WindowsProxy
{
    /// <summary>
    /// The single shared instance, made on the first read of Instance. Unlike AndroidProxy, nothing
    /// is sent to another platform when it is created, and it is not an AndroidJavaProxy, so
    /// Windows services call its public send methods directly.
    /// </summary>
    private static WindowsProxy _instance;

    #region attribute

    /// <summary>
    /// These callbacks mirror AndroidProxy's, plus FlyCallback and FlyScreenTypeCallback. Each
    /// starts null, and assigning one replaces any earlier handler.
    /// </summary>
    public System.Action<string> LocalVideoCallback = null; // 存储设备上视频的回到方法

    public System.Action<string> DownloadingCallback = null;    // 正在下载视频时的回调方法

    /// <summary>
    /// WindowsDownloadService.GetDownloadInfo invokes this field directly with eleven serialized
    /// DownloadedData entries, bypassing sendDownloadedJSONArray, so a subscriber must be set
    /// first.
    /// </summary>
    public System.Action<string> DownLoadedCallback = null; //已下载视频时的回调方法

    public System.Action<string> DownLoadCompletedCallback = null;  //进入下载管理页面时的回调方法

    /// <summary>
    /// Reached only through sendFlyScreen.
    /// </summary>
    public System.Action<string> FlyCallback = null;  //飞一下的回调方法

    public System.Action<bool> CleanApplicationCacheCallback = null;    //清理缓存后的回调方法

    public System.Action<string> HistoryCallback = null;    // 历史记录回调方法

    public System.Action<string> LocalVideoThumbnailCallback = null;    // 获取视频缩略图后的回调方法

    public System.Action<int> LocalVideoTypeCallback = null;    // 获取视频类型后的回调方法

    /// <summary>
    /// Reached only through sendFlyScreenTypeCompleted.
    /// </summary>
    public System.Action<int> FlyScreenTypeCallback = null;    // 获取飞一下类型后的回调方法

    public System.Action<int> NetworkCallback = null;    // 网络变化后的回调方法

    public System.Action<int> BatteryLevelCallback = null;   // 电量变化后的回调方法

    public System.Action<int> WifiLevelCallback = null;    // Wifi变化后的回调方法

    public System.Action<bool> BatteryTemperatureWarningCallback = null;    // 电池温度报警回调方法

    public System.Action<bool> TrackerCallback = null;    // 用来监听定位器状态

    public System.Action<bool> LightSensorCallback = null;  // 用来监听光感状态

    public System.Action<bool> JoystickStatusCallback = null;  // 手柄插拔

    public System.Action<FirewareType, FirewareUpgradeMode> FirewareUpdateCallback = null;    // 固件升级提示回调方法

    public System.Action<FirewareType, float> FirewareUpdateProgressCallback = null;    // 固件升级进度回调方法

    public System.Action<bool> UsbDeviceStateCallback = null;   // USB设备改变回调

    public System.Action<bool> HMDUpgradeResultCallback = null;   // HMD升级结果回调

    public System.Action<int, int> FirewareVersionCallback = null;    // 固件版本回调方法

    public System.Action FirewareUploadCompleteCallback = null;    // 固件上传完成回调方法

    public System.Action<int> PurchasedCallback = null;    // 支付开通返回

    public System.Action<int> PurchaseResultCallback = null;    // 开通

    public System.Action<string> FlyScreenDevicesCallback = null; //Fly一下设备列表的返回方法

    public System.Action<string> FlyScreenDeviceRourcesCallback = null;//Fly一下设备资源文件列表返回方法

    public System.Action<int> FlyScreenServerPortCallback = null; //Fly一下服务器绑定端口返回方法

    public System.Action<int> FlyScreenExceptionCallback = null; //Fly一下异常返回方法

    #endregion attribute

    /// <summary>
    /// 私有构造函数
    /// </summary>
    private WindowsProxy()
    {
    }

    /// <summary>
    /// 代理实例
    /// </summary>
    public static WindowsProxy Instance
    {
        get
        {
            if (_instance == null)
            {
                // Creation has no side effects, because the constructor is empty.
                _instance = new WindowsProxy();
            }

            return _instance;
        }
    }

    #region 设备上的视频

    /// <summary>
    /// 将本地视频传给Unity
    /// </summary>
    /// <param name="localVideoJSONArray"></param>
    public void sendLocalVideoJSONArray(string localVideoJSONArray)
    {
        // None of the handlers from here through sendLowPowerStatus check for null, so each
        // delegate must be assigned before its handler runs. Otherwise the call raises
        // NullReferenceException, which this catch rethrows.
        try
        {
            LocalVideoCallback(localVideoJSONArray);
        }
        catch (System.Exception ex)
        {
            throw ex;
        }
    }

    #endregion 设备上的视频

    #region 下载视频

    /// <summary>
    /// 正在下载时的回调方法
    /// </summary>
    /// <param name="downloadingJSONArray"></param>
    private void sendDownloadingJSONArray(string downloadingJSONArray)
    {
        DownloadingCallback(downloadingJSONArray);
    }

    /// <summary>
    /// 已下载视频的回调方法
    /// </summary>
    /// <param name="downloadedJSONArray"></param>
    private void sendDownloadedJSONArray(string downloadedJSONArray)
    {
        DownLoadedCallback(downloadedJSONArray);
    }

    /// <summary>
    /// 进入下载管理界面的回调方法
    /// </summary>
    /// <param name="downloadedJSONObject"></param>
    private void sendDownloadCompleted(string downloadedJSONObject)
    {
        DownLoadCompletedCallback(downloadedJSONObject);
    }

    #endregion 下载视频

    #region 飞一下

    /// <summary>
    /// Public so Windows-side services can call it; the payload is passed on as text.
    /// </summary>
    public void sendFlyScreen(string flyScreenJSONObject)
    {
        FlyCallback(flyScreenJSONObject);
    }
    #endregion 飞一下

    #region 历史

    /// <summary>
    /// WindowsHistoryService.ReadHistoryByPage serializes a HistoryDataListJson page with JsonFx
    /// and sends it here, so HistoryCallback must already be set when a page is requested.
    /// </summary>
    public void sendHistoryJSONObject(string historyJSONObject)
    {
        HistoryCallback(historyJSONObject);
    }

    #endregion 历史

    #region 系统功能

    #region 清理缓存

    /// <summary>
    /// 发送清理缓存方法
    /// </summary>
    /// <param name="cleanResult"></param>
    private void sendCleanAppCacheResult(bool cleanResult)
    {
        CleanApplicationCacheCallback(cleanResult);
    }

    #endregion 清理缓存

    #region 视频功能

    /// <summary>
    /// 获取视频缩略图方法
    /// </summary>
    /// <param name="videoPath"></param>
    private void sendLocalVideoThumbnailCompleted(string videoPath)
    {
        LocalVideoThumbnailCallback(videoPath);
    }

    /// <summary>
    /// 获取视频类型
    /// </summary>
    /// <param name="videoType"></param>
    public void sendGetVideoTypeCompleted(int videoType)
    {
        // Public, unlike most handlers; the int is forwarded unmapped.
        LocalVideoTypeCallback(videoType);
    }

    #endregion 视频功能

    #region 飞一下功能

    /// <summary>
    /// The value, named videoType, goes to FlyScreenTypeCallback, not LocalVideoTypeCallback.
    /// </summary>
    public void sendFlyScreenTypeCompleted(int videoType)
    {
        FlyScreenTypeCallback(videoType);
    }
    #endregion 飞一下功能

    #region 电量相关

    /// <summary>
    /// 发送网络变化方法
    /// </summary>
    /// <param name="network">-1未知，0无网路，1移动网，2wifi</param>
    private void sendNetworkChange(int network)
    {
        // Values are -1 to 2 per the parameter doc and are forwarded unchecked.
        NetworkCallback(network);
    }

    /// <summary>
    /// 发送WiFiLevel变化方法
    /// </summary>
    /// <param name="wifiLevel">-1未知，0~3信号</param>
    private void sendWifiLevelChange(int wifiLevel)
    {
        WifiLevelCallback(wifiLevel);
    }

    /// <summary>
    /// 发送电池电量变化的方法
    /// </summary>
    /// <param name="batteryLevel"></param>
    private void sendBatteryLevel(int batteryLevel)
    {
        BatteryLevelCallback(batteryLevel);
    }

    /// <summary>
    /// 发送电池温度报警方法
    /// </summary>
    /// <param name="temperatureWarning">true:报警   false:正常</param>
    private void sendBatteryTemperatureWarning(bool temperatureWarning)
    {
        BatteryTemperatureWarningCallback(temperatureWarning);
    }

    #endregion 电量相关

    #region Pixmix4相关

    /// <summary>
    /// 监听定位器状态
    /// </summary>
    /// <param name="status">true:可用   false:不可用</param>
    private void sendGlassTrackerStatus(bool status)
    {
        TrackerCallback(status);
    }

    /// <summary>
    /// 监听光感状态
    /// </summary>
    /// <param name="status">true:可用   false:不可用</param>
    private void sendLowPowerStatus(bool status)
    {
        // Feeds LightSensorCallback even though it is named for low power, the same pairing
        // AndroidProxy uses.
        LightSensorCallback(status);
    }

    /// <summary>
    /// 插拔手柄时调用
    /// </summary>
    /// <param name="status">true:拔出   false:插上</param>
    private void sendJoystickStatus(bool status)
    {
        // From here on, every handler skips the call when its delegate is null, so an unset
        // subscriber simply misses the event.
        if (JoystickStatusCallback != null)
            JoystickStatusCallback(status);
    }

    #endregion Pixmix4相关

    #region 固件升级

    /// <summary>
    /// 发送固件升级提示方法
    /// </summary>
    /// <param name="firewareType">FirewareType</param>
    /// <param name="upgradeMode">FirewareUpgradeMode</param>
    public void sendFirewareUpdate(int firewareType, int upgradeMode)
    {
        // WindowsFirewareService.CheckFirewareUpdate calls this with (2, 3). The ints are cast to
        // FirewareType and FirewareUpgradeMode without checking that they are defined members.
        if (FirewareUpdateCallback != null)
        {
            FirewareUpdateCallback((FirewareType)firewareType, (FirewareUpgradeMode)upgradeMode);
        }
    }

    /// <summary>
    /// 发送固件升级进度方法
    /// </summary>
    /// 
    /// <param name="type">固件类型</param>
    /// <param name="progress">0~1</param>
    public void sendFirewareUpdateProgress(int type, float progress)
    {
        // WindowsFirewareService.UpdateFireware sends a single value, 0.1, for the chosen type.
        if (FirewareUpdateProgressCallback != null)
        {
            FirewareUpdateProgressCallback((FirewareType)type, progress);
        }
    }


    /// <summary>
    /// 发送USB连接状态
    /// </summary>
    /// <param name="status">true:连接   false:断开连接</param>
    private void sendUsbDeviceState(bool status)
    {
        if (UsbDeviceStateCallback != null)
        {
            UsbDeviceStateCallback(status);
        }
    }

    /// <summary>
    /// 发送HMD升级结果
    /// </summary>
    /// <param name="flag"></param>
    private void sendHMDUpgradeResult(bool flag)
    {
        if (HMDUpgradeResultCallback != null)
        {
            HMDUpgradeResultCallback(flag);
        }
    }

    /// <summary>
    /// 发送固件版本
    /// </summary>
    /// <param name="mcuVersion"></param>
    /// <param name="bleVersion"></param>
    private void sendFirewareVersion(int mcuVersion, int bleVersion)
    {
        // mcuVersion comes first and bleVersion second.
        if (FirewareVersionCallback != null)
        {
            FirewareVersionCallback(mcuVersion, bleVersion);
        }
    }

    /// <summary>
    /// 发送固件上传完成
    /// </summary>
    private void sendFirewareUploadComplete()
    {
        if (FirewareUploadCompleteCallback != null)
        {
            FirewareUploadCompleteCallback();
        }
    }

    #endregion 固件升级

    #endregion 系统功能

    #region 支付
    /// <summary>
    /// The status codes are forwarded unread, to PurchasedCallback here and to
    /// PurchaseResultCallback below.
    /// </summary>
    private void sendIfPayed(int status)
    {
        if (PurchasedCallback != null)
        {
            PurchasedCallback(status);
        }
    }

    private void sendPayStatus(int status)
    {
        if (PurchaseResultCallback != null)
        {
            PurchaseResultCallback(status);
        }
    }
    #endregion 支付

    #region 飞一下 with Android

    /// <summary>
    /// 发送刷新设备列表返回数据
    /// </summary>
    /// <param name="json"></param>
    private void sendFlyScreenDeviceList(string json)
    {
        // The device list JSON is forwarded as text.
        if (FlyScreenDevicesCallback != null)
        {
            FlyScreenDevicesCallback(json);
        }
    }

    /// <summary>
    /// 发送设备资源文件列表
    /// </summary>
    /// <param name="json"></param>
    private void sendFlyScreenDeviceResourceList(string json)
    {
        if (FlyScreenDeviceRourcesCallback != null)
        {
            FlyScreenDeviceRourcesCallback(json);
        }
    }

    /// <summary>
    /// 发送绑定服务器端口
    /// </summary>
    /// <param name="port"></param>
    private void sendFlyScreenServerPort(int port)
    {
        // The port stays an int here.
        if (FlyScreenServerPortCallback != null)
        {
            FlyScreenServerPortCallback(port);
        }
    }
    /// <summary>
    /// 异常返回
    /// </summary>
    /// <param name="code"></param>
    private void sendFlyScreenException(int code)
    {
        // The exception code is forwarded without mapping.
        if (FlyScreenExceptionCallback != null)
        {
            FlyScreenExceptionCallback(code);
        }
    }
    #endregion
}
