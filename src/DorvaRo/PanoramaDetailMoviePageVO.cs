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
    /// type, is_panorama and video_dimension are numeric strings.
    /// </summary>
    public class PanoramaDetailMoviePageData
    {
        public string res_id; //资源id
        public string title; //标题
        public string type; //类型
        public string is_panorama; //是否全景
        public string video_dimension; //3D类型
        public PanoramaVideoAttrs[] video_attrs; //清晰度列表
    }

    /// <summary>
    /// One quality of a panorama video.
    /// </summary>
    public class PanoramaVideoAttrs
    {
        public string download_url; //下载地址
    }
}
