namespace DorvaRo
{
    /// <summary>
    /// An application's or game's detail document.
    /// </summary>
    public class DetailAppPageVO
    {
        public DetailAppPageData data;
    }

    /// <summary>
    /// type and versioncode are numeric strings, download_count a number as text; play_mode holds
    /// GameOperatorModel codes and bigimages the screenshots.
    /// </summary>
    public class DetailAppPageData
    {
        public string res_id; //资源id
        public string title; //标题
        public string type; //类型
        public string desc; //简介
        public string score_count; //评价数
        public string download_count; //下载次数
        public string size; //大小
        public string[] play_mode; //操作方式
        public string source; //来源
        public string typename; //分类
        public string[] bigimages; //截图
        public string icon_url; //图标
        public string background_url; //背景
        public string download_url; //下载地址
        public string package_name; //包名
        public string versioncode; //版本号
        public CommonNavItemUrlVO landscape_url; //横版地址
    }
}
