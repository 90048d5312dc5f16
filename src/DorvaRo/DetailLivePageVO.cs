namespace DorvaRo
{
    /// <summary>
    /// A live broadcast's detail document.
    /// </summary>
    public class DetailLivePageVO
    {
        public DetailLivePageData data;
    }

    /// <summary>
    /// live_start_time and live_end_time are milliseconds since 1970 as text; review_url, when
    /// not empty, is the panorama video detail of the replay.
    /// </summary>
    public class DetailLivePageData
    {
        public string id; //直播间id
        public string title; //标题
        public string type; //类型
        public string desc; //简介
        public string[] screenshot; //海报
        public string live_start_time; //开始时间，毫秒
        public string live_end_time; //结束时间，毫秒
        public string review_url; //回放详情地址
        public string is_panorama; //是否全景
        public string video_dimension; //3D类型
        public PanoramaVideoAttrs[] video_attrs; //直播流清晰度列表
        public CommonNavItemUrlVO landscape_url; //横版地址
    }
}
