/// <summary>
/// A roaming tour: the package to download and what names its download. type is a numeric
/// string.
/// </summary>
public class PanoramaRoamDetailPageData
{
    public string res_id; //资源id
    public string title; //标题
    public string type; //类型
    public string download_url; //下载地址
}
