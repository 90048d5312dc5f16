using System;
using DorvaRo;
using JsonFx.Json;

/// <summary>
/// The device's messages as typed callbacks. It takes AndroidProxy's callbacks (JSON text and
/// numbers, as Android sends them), turns them into the program's data, and raises its own
/// callbacks on the main thread through Loom, in the frame after the device's call. Views add and
/// remove their handlers here; a callback with no handler drops the message.
/// </summary>
public sealed class AndroidCallback
{
    private static AndroidCallback _instance;

    public Action<LocalVideoData[]> LocalVideoCallback;    // 存储设备上的视频
    public Action<DownloadingData[]> DownloadingCallback;    // 正在下载的视频
    public Action<DownloadedData[]> DownloadedCallback;    // 已下载的视频
    public Action<DownLoadCompletedData> DownLoadCompletedCallback;    // 一个下载完成
    public Action<bool> CleanApplicationCacheCallback;    // 清理缓存的结果
    public Action<HistoryDataList> HistoryCallback;    // 一页历史记录
    public Action<string> LocalVideoThumbnailCallback;    // 视频缩略图已生成，参数为视频路径
    public Action<LocalVideoType> LocalVideoTypeCallback;    // 视频类型
    public Action<NetworkType> NetworkCallback;    // 网络变化
    public Action<int> BatteryLevelCallback;    // 电量变化（0~100）
    public Action<WifiLevel> WifiLevelCallback;    // Wifi信号变化
    public Action<bool> TrackerCallback;    // 定位器状态，true:可用
    public Action<bool> LightSensorCallback;    // 光感状态
    public Action<bool> JoystickStatusCallback;    // 手柄状态，true:已连接
    public Action<bool> UsbDeviceStateCallback;    // USB设备，true:已连接
    public Action<PurchasedStatus> PurchasedCallback;    // 是否已购买
    public Action<PurchaseResultStatus> PurchaseResultCallback;    // 购买结果
    public Action<FlyScreenDevice[]> FlyScreenDevicesCallback;    // 飞屏设备列表
    public Action<FlyScreenDeviceResource[]> FlyScreenDeviceRourcesCallback;    // 飞屏设备的资源列表
    public Action<int> FlyScreenServerPortCallback;    // 飞屏服务器端口
    public Action<FlyScreenExceptionType> FlyScreenExceptionCallback;    // 飞屏异常

    /// <summary>
    /// Takes over AndroidProxy's callbacks; getting AndroidProxy.Instance the first time hands the
    /// proxy to Android.
    /// </summary>
    private AndroidCallback()
    {
        AndroidProxy proxy = AndroidProxy.Instance;
        proxy.LocalVideoCallback = (json) => Raise(() => LocalVideoCallback, JsonReader.Deserialize<LocalVideoData[]>(json));
        proxy.DownloadingCallback = (json) => Raise(() => DownloadingCallback, JsonReader.Deserialize<DownloadingData[]>(json));
        proxy.DownLoadedCallback = (json) => Raise(() => DownloadedCallback, JsonReader.Deserialize<DownloadedData[]>(json));
        proxy.DownLoadCompletedCallback = (json) => Raise(() => DownLoadCompletedCallback, JsonReader.Deserialize<DownLoadCompletedData>(json));
        proxy.CleanApplicationCacheCallback = (result) => Raise(() => CleanApplicationCacheCallback, result);
        proxy.HistoryCallback = (json) => Raise(() => HistoryCallback, ToHistoryDataList(json));
        proxy.LocalVideoThumbnailCallback = (path) => Raise(() => LocalVideoThumbnailCallback, path);
        proxy.LocalVideoTypeCallback = (type) => Raise(() => LocalVideoTypeCallback, (LocalVideoType)type);
        proxy.NetworkCallback = (network) => Loom.QueueOnMainThread(() => OnNetworkChange(ToNetworkType(network)));
        proxy.BatteryLevelCallback = (level) => Raise(() => BatteryLevelCallback, level);
        proxy.WifiLevelCallback = (level) => Raise(() => WifiLevelCallback, (WifiLevel)level);
        proxy.TrackerCallback = (status) => Raise(() => TrackerCallback, status);
        proxy.LightSensorCallback = (status) => Raise(() => LightSensorCallback, status);
        // Android's flag means "pulled out"; the program's means "connected".
        proxy.JoystickStatusCallback = (pulledOut) => Raise(() => JoystickStatusCallback, !pulledOut);
        proxy.UsbDeviceStateCallback = (status) => Raise(() => UsbDeviceStateCallback, status);
        proxy.PurchasedCallback = (status) => Raise(() => PurchasedCallback, (PurchasedStatus)status);
        proxy.PurchaseResultCallback = (status) => Raise(() => PurchaseResultCallback, (PurchaseResultStatus)status);
        proxy.FlyScreenDevicesCallback = (json) => Raise(() => FlyScreenDevicesCallback, ToFlyScreenDevices(json));
        proxy.FlyScreenDeviceRourcesCallback = (json) => Raise(() => FlyScreenDeviceRourcesCallback, ToFlyScreenDeviceResources(json));
        proxy.FlyScreenServerPortCallback = (port) => Raise(() => FlyScreenServerPortCallback, port);
        proxy.FlyScreenExceptionCallback = (code) => Raise(() => FlyScreenExceptionCallback, (FlyScreenExceptionType)code);
    }

    /// <summary>
    /// 回调实例
    /// </summary>
    public static AndroidCallback Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new AndroidCallback();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Forgets the instance with the handlers of the views that added them; the next Instance
    /// takes over AndroidProxy's callbacks again.
    /// </summary>
    public static void Release()
    {
        _instance = null;
    }

    /// <summary>
    /// Raises the callback on the main thread with a value made now. The callback field is read
    /// when the value is delivered, so the handlers of that moment get it.
    /// </summary>
    private static void Raise<T>(Func<Action<T>> callback, T value)
    {
        Loom.QueueOnMainThread(() => Invoke(callback(), value));
    }

    private static void Invoke<T>(Action<T> callback, T value)
    {
        if (callback != null)
        {
            callback(value);
        }
    }

    /// <summary>
    /// A lost network shows the network popup before the handlers hear of it.
    /// </summary>
    private void OnNetworkChange(NetworkType network)
    {
        if (network == NetworkType.None)
        {
            App.Notifier.SendNotification("OpenNetErrorViewAction");
        }
        Invoke(NetworkCallback, network);
    }

    /// <summary>
    /// Android's network code: -1 unknown, 0 none, 1 mobile, 2 Wi-Fi. For mobile and unknown the
    /// device is asked which network it is; on the main thread, as the other device calls.
    /// </summary>
    private static NetworkType ToNetworkType(int network)
    {
        if (network == 0)
        {
            return NetworkType.None;
        }
        if (network == 2)
        {
            return NetworkType.Wifi;
        }
        return Services.PublicService.GetNetworkType();
    }

    /// <summary>
    /// The history page: status and total arrive as text.
    /// </summary>
    private static HistoryDataList ToHistoryDataList(string json)
    {
        HistoryDataListJson list = JsonReader.Deserialize<HistoryDataListJson>(json);
        if (list == null)
        {
            return null;
        }
        if (list.data == null)
        {
            list.data = new HistoryData[0];
        }
        return new HistoryDataList(list);
    }

    private static FlyScreenDevice[] ToFlyScreenDevices(string json)
    {
        LitJson.JsonData data = LitJson.JsonMapper.ToObject(json);
        FlyScreenDevice[] devices = new FlyScreenDevice[data.IsArray ? data.Count : 0];
        for (int i = 0; i < devices.Length; i++)
        {
            devices[i] = new FlyScreenDevice();
            devices[i].Parse(data[i]);
        }
        return devices;
    }

    private static FlyScreenDeviceResource[] ToFlyScreenDeviceResources(string json)
    {
        LitJson.JsonData data = LitJson.JsonMapper.ToObject(json);
        FlyScreenDeviceResource[] resources = new FlyScreenDeviceResource[data.IsArray ? data.Count : 0];
        for (int i = 0; i < resources.Length; i++)
        {
            resources[i] = new FlyScreenDeviceResource();
            resources[i].Parse(data[i]);
        }
        return resources;
    }
}
