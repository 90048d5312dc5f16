namespace DorvaRo
{
    /// <summary>
    /// A topic's detail document.
    /// </summary>
    public class DetailTopicPageVO
    {
        public DetailTopicPageData data;
    }

    /// <summary>
    /// type is a numeric string; list_url is the address of the topic's paged list.
    /// </summary>
    public class DetailTopicPageData
    {
        public string title; //标题
        public string type; //类型
        public string desc; //简介
        public string[] thumb_pic_url; //海报
        public string list_url; //列表地址
        public CommonNavItemUrlVO landscape_url; //横版地址
    }
}
