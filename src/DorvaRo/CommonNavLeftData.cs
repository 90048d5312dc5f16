namespace DorvaRo
{
    /// <summary>
    /// One entry of a left navigation column. type and subtype are numeric strings; icon is a
    /// picture address, bg the name of a built-in picture, either may be empty.
    /// </summary>
    public class CommonNavLeftData
    {
        public string nav_id; //导航id
        public string title; //标题
        public string type; //类型
        public string subtype; //子类型
        public string icon; //图标地址
        public string bg; //背景
        public CommonNavItemUrlVO url; //页面地址
    }
}
