using DorvaRo;

/// <summary>
/// A roaming tour: the package to download and what names its download. type is a numeric
/// string.
/// </summary>
public class PanoramaRoamDetailPageData
{
    public string res_id; //资源id
    public string title; //标题
    public string type; //类型
    public string desc; //简介
    public string size; //大小
    public string source; //来源
    public string score; //评分
    public string[] thumb_pic_url; //海报
    public string download_url; //下载地址
    public CommonNavItemUrlVO landscape_url; //横版地址
}
