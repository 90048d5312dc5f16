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
    /// typeid is a numeric string; 1 is a film, other types are series with an episode list.
    /// </summary>
    public class DetailMoviePageData
    {
        public int id; //影片id
        public string title; //标题
        public string typeid; //类型
        public int total; //总集数
        public int is_3d; //是否3D
        public string pic; //海报
        public List<DetailMovieAlbum> albums; //清晰度专辑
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
    /// One episode of an album; start and end trim the stream, in milliseconds.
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
    }
}
