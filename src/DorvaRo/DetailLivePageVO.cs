namespace DorvaRo
{
    /// <summary>
    /// A live broadcast's detail document.
    /// </summary>
    public class DetailLivePageVO
    {
        public DetailLivePageData data;
    }

    public class DetailLivePageData
    {
        public string live_end_time; //结束时间，毫秒
        public string review_url; //回放详情地址
    }
}
