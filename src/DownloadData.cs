/// <summary>
/// 下载数据模型
/// </summary>
public class DownloadData
{
    public int type;
    public string res_id;
    public string title;
    public string icon_url;
    public string download_url;
    /// <summary>
    /// size is text such as "20.0M", not a byte count.
    /// </summary>
    public string size;
    public int duration;
    public string package_name;
    public string versioncode;
    /// <summary>
    /// video_dimension, is_panorama and is4K are ints, not bools; the capital K differs from
    /// DownloadedData.is4k.
    /// </summary>
    public int video_dimension;
    public int is_panorama;
    public int is4K;

    public DownloadData()
    {
    }
}
