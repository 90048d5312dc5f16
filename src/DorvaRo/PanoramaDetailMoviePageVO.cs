namespace DorvaRo
{
    /// <summary>
    /// A panorama video's detail document. dataEx is not part of the document: the requester's
    /// play parameters, attached when the reply arrives.
    /// </summary>
    public class PanoramaDetailMoviePageVO
    {
        public PanoramaDetailMoviePageData data;
        public VideoViewparam dataEx;
    }

    /// <summary>
    /// type, is_panorama and video_dimension are numeric strings. payment_type "0" is free, "1"
    /// paid in magic beans, "2" in magic tokens, payment_count the price; operation_type "2" plays
    /// only after a download, "3" streams and downloads, any other only streams. duration is in
    /// seconds.
    /// </summary>
    public class PanoramaDetailMoviePageData
    {
        public string res_id; //资源id
        public string title; //标题
        public string type; //类型
        public string desc; //简介
        public string duration; //时长，秒
        public string score; //评分
        public string source; //来源
        public string[] thumb_pic_url; //海报
        public string is_panorama; //是否全景
        public string video_dimension; //3D类型
        public string pov_heading; //初始朝向
        public string payment_type; //0：免费，1：魔豆，2：魔币
        public string payment_count; //价格
        public string operation_type; //2：下载后播放，3：在线播放和下载
        public PanoramaVideoAttrs[] video_attrs; //清晰度列表
        public CommonNavItemUrlVO landscape_url; //横版地址
    }

    /// <summary>
    /// One quality of a panorama video; definition_id is a numeric string, "7" the HD one.
    /// </summary>
    public class PanoramaVideoAttrs
    {
        public string definition_id; //清晰度
        public string definition_name; //清晰度名
        public string play_url; //播放地址
        public string download_url; //下载地址
        public string size; //大小
    }
}
