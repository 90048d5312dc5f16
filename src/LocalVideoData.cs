using UnityEngine;

/// <summary>
/// 本地视频数据
/// </summary>
public class LocalVideoData
{
    //视频名
    public string name;

    //视频路径
    public string path { get; set; }

    //视频缩略图
    public string thumbPath { get; set; }

    //视频大小
    public string size;

    //视频时长
    public long length;

    //最后修改时间
    public long lastModify;
}
