using UnityEngine;

/// <summary>
/// Install, Play and Unzip take 2, 3 and 4 implicitly. Downloading is pinned to 5, so a member
/// inserted before it would share 5.
/// </summary>
public enum GameDownloadStateType
{
    Unload = 0, //未下载
    Update=1, //可更新
    Install,//可安装
    Play,//可开始
    Unzip,//解压中
    Downloading = 5, //下载中
}
