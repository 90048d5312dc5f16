namespace DorvaRo
{
    /// <summary>
    /// One tab of the header navigation. type and subtype are numeric strings of GlobalContentype
    /// and GlobalContentSubtype; nav_id is numeric too.
    /// </summary>
    public class HeadNavItemData
    {
        public string nav_id; //导航id
        public string title; //标题
        public string type; //类型
        public string subtype; //子类型
        public CommonNavItemUrlVO url; //页面地址
    }
}
