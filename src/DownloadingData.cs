/// <summary>
/// A snapshot of a download in progress. Sizes are strings, while download_progress and
/// download_status are ints whose codes the class does not fix.
/// </summary>
public class DownloadingData
{
    public int type;
    public string res_id;
    public string title;
    public string icon_url;
    public string size;
    public string current_size;
    public int download_progress;
    public int download_status;
    public string download_url;
    public string package_name;

    public DownloadingData()
    {
    }
}
