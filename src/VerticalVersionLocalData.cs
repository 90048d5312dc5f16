/// <summary>
/// The local file of a launch level. local_resource_from picks the player ("1" panorama, "2"
/// and "3" by video_type); video_type is a numeric string of LocalVideoType; is4k "1" unlocks
/// high resolutions.
/// </summary>
public class VerticalVersionLocalData
{
    public string name; //名称
    public string localPath; //本地路径
    public string download_url; //下载地址
    public string local_resource_from; //本地资源来源
    public string video_type; //视频类型
    public string is4k; //是否4K
}
