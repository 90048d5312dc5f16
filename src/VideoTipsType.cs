/// <summary>
/// Tips a player asks its view to show over the video.
/// </summary>
public enum VideoTipsType
{
    ShowLoading, //显示加载中
    HideLoading, //隐藏加载中
    NoNetwork, //无网络
    NoWifi, //非Wifi网络
    LiveSteamError, //直播流错误
}
