namespace DorvaRo
{
    /// <summary>
    /// A page's navigation document: the entries of its left column, of the market's top bar
    /// (top_nav) and of the category sidebar (right_nav), the entries to highlight, and a list's
    /// right filter.
    /// </summary>
    public class CommonNavItemVO
    {
        public CommonNavItemData data;
    }

    public class CommonNavItemData
    {
        public CommonNavLeftData[] left_nav; //左侧导航
        public CommonNavLeftData[] top_nav; //顶部导航
        public CommonNavLeftData[] right_nav; //右侧分类
        public CommonNavHighLight left_high_light; //左侧选中
        public CommonNavHighLight top_high_light; //顶部选中
        public RightFilterData[] right_filter; //右侧筛选
    }

    /// <summary>
    /// The nav_id of the entry to highlight; "0" is none.
    /// </summary>
    public class CommonNavHighLight
    {
        public string id; //导航id
    }
}
