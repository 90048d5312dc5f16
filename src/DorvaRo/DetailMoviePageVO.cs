using System.Collections.Generic;

namespace DorvaRo
{
    /// <summary>
    /// A movie's or series' detail document. dataEx is not part of the document: the requester's
    /// play parameters, attached when the reply arrives.
    /// </summary>
    public class DetailMoviePageVO
    {
        public DetailMoviePageData data;
        public VideoViewparam dataEx;
    }

    /// <summary>
    /// type and typeid are numeric strings; typeid 1 is a film, other types are series with an
    /// episode list. maxseq is the number of the newest episode, total the number of episodes.
    /// </summary>
    public class DetailMoviePageData
    {
        public int id; //影片id
        public string title; //标题
        public string type; //类型
        public string typeid; //类型
        public string description; //简介
        public string directors; //导演
        public string actors; //主演
        public string score; //评分
        public string area; //地区
        public string year; //年份
        public string cate; //分类
        public int maxseq; //最新一集
        public int total; //总集数
        public int is_3d; //是否3D
        public string pic; //海报
        public List<DetailMovieAlbum> albums; //清晰度专辑
        public CommonNavItemUrlVO landscape_url; //横版地址
    }

    /// <summary>
    /// The episodes of one quality; hdtype is the quality name ("480", "720", "1080", "4k").
    /// </summary>
    public class DetailMovieAlbum
    {
        public int id;
        public string hdtype;
        public int maxseq; //最新一集
        public List<DetailMovieVideo> videos;
    }

    /// <summary>
    /// One episode of an album; start and end trim the stream, in milliseconds; duration is in
    /// seconds.
    /// </summary>
    public class DetailMovieVideo
    {
        public int id;
        public int seq;
        public string title;
        public string url;
        public int start;
        public int end;
        public int is_slice;
        public int duration; //时长，秒
    }
}
