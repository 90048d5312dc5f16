using DorvaRo;

/// <summary>
/// A panorama picture: where to fetch it, and the heading to face first, in degrees as text.
/// type is a numeric string.
/// </summary>
public class PanoramaPictureDetailPageData
{
    public string res_id; //资源id
    public string title; //标题
    public string type; //类型
    public string desc; //简介
    public string size; //大小
    public string source; //来源
    public string score; //评分
    public string[] thumb_pic_url; //海报
    public string download_url; //图片地址
    public string pov_heading; //初始朝向
    public CommonNavItemUrlVO landscape_url; //横版地址
}
