using DorvaRo;

/// <summary>
/// One level of the page hierarchy the device hands over at launch (portrait version), and the
/// page a view shows. type and subType are numeric strings of GlobalContentype and
/// GlobalContentSubtype.
/// </summary>
public class VerticalVersionData
{
    public string type; //类型
    public string subType; //子类型
    public string currentNavId; //当前导航id
    public int currentPage; //当前页
    public string currentVideoIndex; //当前集数
    public string detailUrl; //详情地址
    public string pageType; //页面类型，用于上报
    public string online_resource_from; //在线资源来源，"1" 时优先播放已下载的文件
    public VerticalVersionHeadData headData; //头部导航
    public CommonNavItemUrlVO landscapeUrlBean; //横版页面地址
    public VerticalVersionLocalData local; //本地资源
}
