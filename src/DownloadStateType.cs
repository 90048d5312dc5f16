using UnityEngine;

/// <summary>
/// Values run 0 to 7 in order. Downloaded (4) is the state that lets a redirect play a local copy.
/// </summary>
public enum DownloadStateType
{
    Unload = 0, //未下载
    Connecting, //连接中
    Downloading, //下载中
    Pause, //暂停
    Downloaded, //下载完成
    Error, //失败
    Abort, //取消
    Waiting, //等待
}
