/// <summary>
/// A finished download: the DownloadData fields plus file_path. WindowsDownloadService fills eleven
/// of these with sample values and sends them as JSON.
/// </summary>
public class DownloadedData
{
    public int type;
    public string res_id;
    public string title;
    public string icon_url;
    public string download_url;
    public string file_path;
    public int duration;
    public string size;
    public string package_name;
    public string versioncode;
    public int video_dimension;
    public int is_panorama;
    public int is4k;

    public DownloadedData()
    {
    }
}
