namespace DorvaRo
{
    /// <summary>
    /// What the pager shows for a list: the page count, the current page (from 1), and the
    /// notification sent with the page number when a page is clicked.
    /// </summary>
    public class PageViewInfo
    {
        public int allPageCount; //总页数
        public int currentPage; //当前页
        public string clickPageNotify; //翻页消息
        public int totalData; //数据总数
    }
}
