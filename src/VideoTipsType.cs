/// <summary>
/// Tips a player asks its view to show over the video. The views keep one tip object per value
/// below Count, in this order. ShowLoading and HideLoading are the names the players send for
/// Loading and HidLoading.
/// </summary>
public enum VideoTipsType
{
    Loading = 0, //加载中
    NoNetwork, //无网络
    NoWifi, //非Wifi网络
    PauseState, //暂停
    ShowInfo, //信息
    PlayContinue, //续播
    ChangeQuality, //切换清晰度
    PlayAutoNext, //自动播放下一集
    ToHot, //过热
    LockView, //锁屏
    UnlockView, //解锁
    BatteryLow, //电量低
    NetErr, //播放出错
    LiveSteamError, //直播流错误
    Count,
    None,
    HidLoading, //隐藏加载中
    ShowLoading = Loading,
    HideLoading = HidLoading,
}
