using DorvaRo;

/// <summary>
/// One tile of a page or a list. type and subtype are numeric strings of GlobalContentype and
/// GlobalContentSubtype; a type of -1 is the "more" tile. banner, when not empty, holds the
/// entries of a banner shown in the tile's place. clientCurrentPage is not part of the
/// documents: the list page to return to.
/// </summary>
public class CommonListItemVO
{
    public string title; //标题
    public string type; //类型
    public string subtype; //子类型
    public string pic_url; //图片地址
    public string layout_type; //布局，例如 "2-2"
    public CommonNavItemUrlVO url; //详情地址
    public CommonListItemVO[] banner; //轮播
    public int clientCurrentPage; //所在页
}
