namespace DorvaRo
{
    /// <summary>
    /// A page's centre document: its tiles, and the page's own address for the landscape version.
    /// </summary>
    public class HomeCenterPageVO
    {
        public HomeCenterPageData data;
    }

    public class HomeCenterPageData
    {
        public CommonNavItemUrlVO landscape_url; //横版地址
        public CommonListItemVO[] list; //瓷砖列表
    }
}
