using System.Collections.Generic;
using UnityEngine;

  //视频视频类型
    public enum LocalVideoType
    {
        Video3DType_None = 0, //标准2D  不判断长宽比 mode360
        Video3DType_Standard3D = 1, //3D标准模式(左右OU) 不判断长宽比 mode360
        Video3DType_Top_Bottom = 2, //上下格式 不判断长宽比 modelFish
        Video3DType_180 = 3, //三维180 先判断长宽比 mode180 180度全景 正常
        Video3DType_left_right = 4, //三维180 先判断长宽比 180度全景 非正常  非200% Y轴逆旋
        Video3DType_2d_180 = 5, // 二维180 先判断长宽比 mode180 180度全景 正常
        Video3DType_2d_left_right = 6,  //二维180 先判断长宽比 180度全景 非正常   非200% Y轴逆旋
        Video3DType_2d_360 = 7, //720格式  先判断长宽比 mode180
        /// <summary>
        /// Numbering jumps from 7 to 18. VideoViewparam casts raw ints to this type, so these
        /// values must stay fixed.
        /// </summary>
        Video3DType_2d_180_cubemap = 18, //180全景的cubemap 先判断长宽比 非正常
        Video3DType_3d_180_cubemap = 19, //3D180全景的cubemap 先判断长宽比 非正常
        LocalVendio = -1, //普通视频 平面播放
        LocalPanorama = 0, //全景视频 从此值起用全景播放器
    }
    //枚举 3d 类型
    public enum Video3DType
    {
        /// <summary>
        /// Shares names with LocalVideoType but not numbers (2d_180 is 4 here and 5 there), so
        /// convert through VideoDataUtils rather than by casting.
        /// </summary>
        Video3DType_None = 0, //标准2D  不判断长宽比
        Video3DType_Standard3D = 1, //3D标准模式(左右OU) 不判断长宽比
        Video3DType_Standard3D_Up_Down = 2, //上下格式 不判断长宽比
        Video3DType_180 = 3, //三维180 先判断长宽比
        Video3DType_2d_180 = 4, // 二维180 先判断长宽比
        Video3DType_2d_360 = 5, //720格式  先判断长宽比
        Video3DType_2d_180_cubemap = 6, //180全景的cubemap 先判断长宽比
        Video3DType_3d_180_cubemap = 7, //3D180全景的cubemap 先判断长宽比
        Video3DType_Standard3D_Up_Down_Left_Right = 8, //左右上下格式
        None = Video3DType_None, //非3D
        Video2D = Video3DType_None, //2D
        VideoLR3D = Video3DType_Standard3D, //左右3D
        VideoUD3D = Video3DType_Standard3D_Up_Down, //上下3D
        VideoLR3DNoZoom = 9, //左右3D 不缩放
    }
    //视频模型类

    public enum VideoModelType
    {
        Mode_720 = 0, //mode720
        Mode_180 = 1, //mode180
        Mode_Sphere360 = 2, //mode360
        Mode_Fish = 3, //modelFish
        Mode_Cubemap = 4, //cubemap
        Mode_RegularOctahedron = 5, //正八面体
        /// <summary>
        /// No member has the value 6.
        /// </summary>
        Mode_Cameo = 7, //几何模型
        Mode_Rect = 8, //平面
        Mode_Sphere180 = Mode_180, //180球
        Mode_Box = Mode_Cubemap, //立方体
    }






    //视频数据
    public class LocalVideoDetail
    {
        public string name;

        public int duration;

        public string videoPath;

        /// <summary>
        /// Defaults to the same model that VideoViewparam.SetVideoModelType picks for 0.
        /// </summary>
        public VideoModelType videoModelType=VideoModelType.Mode_Sphere360 ;

        public Video3DType video3Dtype;

        public int sourceType;

      
    }




    //在线电影 的细节
    public class OLVideoDetail
    {
        public int Id;
        public string Name;
        public string MovieTypeId;
        public int TotalSet;
        public string hpic;
        public Video3DType video3DType;
        public bool isPano;
        //分集数据
        public List<AlbumData> Albums { get; set; }
    }
    //专辑信息
    public class AlbumData
    {
        public int AlbumId;
        public string HdType;
        public int SetCount;
        //专辑下属分集
        public List<VideosData> VideoDatas;
    }

    //视频分集的数据
    public class VideosData
    {
        public int Id;

        public int Seq;

        public string PlayUrl;

        public string Title;

        //修正时间 截取
        public int Start;

        public int End;

        //是否是需要分片的
        public bool IsSlice;

    }


    //直播数据结构

    /// <summary>
    /// 直播相关数据结构
    /// </summary>
    public class LiveSteamQuality
    {
        public string Quality;
        public string SteamUrl;
    }

    /// <summary>
    /// 直播流信息 
    /// </summary>
    public class LiveSteamInfo
    {
        public int RoomId;
        public string RoomName;
        public int RoomStatus;
        public int OnlineNum;
        public int StartTime;
        public int EndTime;
        public int SteamStatus;
        public Video3DType Is3D;
        /// <summary>
        /// Starts as an empty list, so readers never see null unless it is replaced.
        /// </summary>
        public List<LiveSteamQuality> QualityList = new List<LiveSteamQuality>();

        //添加直播视频名称的属性（如微商城在预约直播界面需要显示直播的视频名称）
        public string VideoName;
    }
