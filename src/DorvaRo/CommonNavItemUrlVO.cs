namespace DorvaRo
{
    /// <summary>
    /// The two documents of a page on the content server, as paths relative to its address:
    /// contents is the page's centre, nav its navigation column.
    /// </summary>
    public class CommonNavItemUrlVO
    {
        public string contents; //内容地址
        public string nav; //导航地址
    }
}
