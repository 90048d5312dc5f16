namespace DorvaRo
{
    /// <summary>
    /// One page of a paged list document.
    /// </summary>
    public class CommonListVO
    {
        public CommonListData data;
    }

    /// <summary>
    /// total is the item count of the whole list as text; list holds the items of the page.
    /// </summary>
    public class CommonListData
    {
        public string total; //总数
        public CommonListItemVO[] list; //列表
    }
}
