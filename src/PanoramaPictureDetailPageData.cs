/// <summary>
/// A panorama picture: where to fetch it, and the heading to face first, in degrees as text.
/// </summary>
public class PanoramaPictureDetailPageData
{
    public string download_url; //图片地址
    public string pov_heading; //初始朝向
}
