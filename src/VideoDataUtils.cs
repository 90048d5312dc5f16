using System.Collections.Generic;
using DorvaRo;

/// <summary>
/// Conversions between the numbers the device, the history and the streams use and the
/// player's enums. The device and the history number 3D formats as LocalVideoType does, which
/// shares member names with Video3DType but not numbers.
/// </summary>
public static class VideoDataUtils
{
    /// <summary>
    /// Quality name of the automatic choice of a sliced stream.
    /// </summary>
    public const string AutoQuality = "auto";

    /// <summary>
    /// Upper bandwidth limits, in bits per second, of the slice qualities below 4K, lowest first;
    /// e.g. 1400000 is 480 and 2500000 is 720.
    /// </summary>
    private static readonly string[] _qualityNames = new string[]
    {
        OLVideoPlayerManager.LowQuality,
        OLVideoPlayerManager.NormalQuality,
        OLVideoPlayerManager.HighQuality,
        OLVideoPlayerManager.SuperQuality,
        OLVideoPlayerManager.Quality4K,
        AutoQuality,
    };
    private static readonly string[] _qualityTitles = new string[] { "流畅", "标清", "高清", "超清", "4K", "自动" };
    private static readonly VideoModelType[] _panoramaModels = new VideoModelType[]
    {
        VideoModelType.Mode_Rect,
        VideoModelType.Mode_Sphere360,
        VideoModelType.Mode_Sphere180,
        VideoModelType.Mode_Box,
    };

    private static readonly int[] _sliceBitLimits = new int[] { 600000, 1800000, 3500000, 8000000 };
    private static readonly string[] _sliceQualityNames = new string[]
    {
        OLVideoPlayerManager.LowQuality,
        OLVideoPlayerManager.NormalQuality,
        OLVideoPlayerManager.HighQuality,
        OLVideoPlayerManager.SuperQuality,
        OLVideoPlayerManager.Quality4K,
    };

    /// <summary>
    /// 3D type of a LocalVideoType number. Formats without a Video3DType of their own take the
    /// nearest one (the unusual 180 layouts play as 180); unknown numbers are 2D.
    /// </summary>
    public static Video3DType GetVideo3DTypeEnum(int localVideoType)
    {
        switch ((LocalVideoType)localVideoType)
        {
            case LocalVideoType.Video3DType_Standard3D:
                return Video3DType.Video3DType_Standard3D;
            case LocalVideoType.Video3DType_Top_Bottom:
                return Video3DType.Video3DType_Standard3D_Up_Down;
            case LocalVideoType.Video3DType_180:
            case LocalVideoType.Video3DType_left_right:
                return Video3DType.Video3DType_180;
            case LocalVideoType.Video3DType_2d_180:
            case LocalVideoType.Video3DType_2d_left_right:
                return Video3DType.Video3DType_2d_180;
            case LocalVideoType.Video3DType_2d_360:
                return Video3DType.Video3DType_2d_360;
            case LocalVideoType.Video3DType_2d_180_cubemap:
                return Video3DType.Video3DType_2d_180_cubemap;
            case LocalVideoType.Video3DType_3d_180_cubemap:
                return Video3DType.Video3DType_3d_180_cubemap;
            default:
                return Video3DType.Video3DType_None;
        }
    }

    /// <summary>
    /// Screen model of a LocalVideoType, as the comments of LocalVideoType give it: 360 sphere,
    /// fish eye, 180 sphere, 720 or cube map. Unknown types use the 360 sphere.
    /// </summary>
    public static VideoModelType GetVideoModelTypeEnum(LocalVideoType localVideoType)
    {
        switch (localVideoType)
        {
            case LocalVideoType.Video3DType_Top_Bottom:
                return VideoModelType.Mode_Fish;
            case LocalVideoType.Video3DType_180:
            case LocalVideoType.Video3DType_left_right:
            case LocalVideoType.Video3DType_2d_180:
            case LocalVideoType.Video3DType_2d_left_right:
                return VideoModelType.Mode_180;
            case LocalVideoType.Video3DType_2d_360:
                return VideoModelType.Mode_720;
            case LocalVideoType.Video3DType_2d_180_cubemap:
            case LocalVideoType.Video3DType_3d_180_cubemap:
                return VideoModelType.Mode_Cubemap;
            default:
                return VideoModelType.Mode_Sphere360;
        }
    }

    /// <summary>
    /// 3D type of a history record's video3dType, which is a LocalVideoType number.
    /// </summary>
    public static Video3DType HistoryTo3DType(int history3DType)
    {
        return GetVideo3DTypeEnum(history3DType);
    }

    /// <summary>
    /// The LocalVideoType number a history record keeps for a 3D type. 2D, and formats the device
    /// does not number, give 0, which the players read as "none saved".
    /// </summary>
    public static int ToHistory3DType(Video3DType video3DType)
    {
        switch (video3DType)
        {
            case Video3DType.Video3DType_Standard3D:
                return (int)LocalVideoType.Video3DType_Standard3D;
            case Video3DType.Video3DType_Standard3D_Up_Down:
                return (int)LocalVideoType.Video3DType_Top_Bottom;
            case Video3DType.Video3DType_180:
                return (int)LocalVideoType.Video3DType_180;
            case Video3DType.Video3DType_2d_180:
                return (int)LocalVideoType.Video3DType_2d_180;
            case Video3DType.Video3DType_2d_360:
                return (int)LocalVideoType.Video3DType_2d_360;
            case Video3DType.Video3DType_2d_180_cubemap:
                return (int)LocalVideoType.Video3DType_2d_180_cubemap;
            case Video3DType.Video3DType_3d_180_cubemap:
                return (int)LocalVideoType.Video3DType_3d_180_cubemap;
            default:
                return (int)LocalVideoType.Video3DType_None;
        }
    }

    /// <summary>
    /// Quality name of a VideoQuality, as the albums and ChangeQuality take it; empty for a
    /// quality without a name.
    /// </summary>
    public static string GetQualityStr(VideoQuality quality)
    {
        return GetQualityStr(quality, false);
    }

    /// <summary>
    /// The quality's name, or with title its menu title, e.g. Q720P gives "720" or "高清".
    /// </summary>
    public static string GetQualityStr(VideoQuality quality, bool title)
    {
        int index = (int)quality - 1;
        if (index < 0 || index >= _qualityNames.Length)
        {
            return string.Empty;
        }
        return title ? _qualityTitles[index] : _qualityNames[index];
    }

    /// <summary>
    /// The VideoQuality of a quality name or title; QAuto for one that is neither.
    /// </summary>
    public static VideoQuality GetQualityEnum(string quality)
    {
        for (int i = 0; i < _qualityNames.Length; i++)
        {
            if (_qualityNames[i] == quality || _qualityTitles[i] == quality)
            {
                return (VideoQuality)(i + 1);
            }
        }
        return VideoQuality.QAuto;
    }

    /// <summary>
    /// One quality choice per bandwidth of a sliced stream, in the player's order.
    /// </summary>
    public static List<VideoSliceQuality> ParseSliceQualitys(int[] sliceBits)
    {
        List<VideoSliceQuality> result = new List<VideoSliceQuality>();
        foreach (int bits in sliceBits)
        {
            VideoSliceQuality item = new VideoSliceQuality();
            item.mBits = bits;
            item.mName = GetSliceQualityName(bits);
            item.mQuality = GetQualityEnum(item.mName);
            result.Add(item);
        }
        return result;
    }

    /// <summary>
    /// The device's 0–255 brightness of a player level: a third, two thirds or all of it.
    /// </summary>
    public static int GetBrightValue(VideoBrightness brightness)
    {
        return (int)brightness * 85;
    }

    /// <summary>
    /// The player level nearest above a device brightness, e.g. 100 gives Middle.
    /// </summary>
    public static VideoBrightness GetBrightType(int brightness)
    {
        if (brightness <= 85)
        {
            return VideoBrightness.Low;
        }
        return brightness <= 170 ? VideoBrightness.Middle : VideoBrightness.High;
    }

    /// <summary>
    /// One audio track of a local video, as the device's player lists them (getAudioInfo): a JSON
    /// array of the tracks' stream index and handler name.
    /// </summary>
    public class AudioSteamInfo
    {
        public int index;
        public string handler_name;
    }

    /// <summary>
    /// The audio tracks in the player's answer; null when it has none.
    /// </summary>
    public static AudioSteamInfo[] ParseVideoSteamInfo(string info)
    {
        if (string.IsNullOrEmpty(info))
        {
            return null;
        }
        return LitJson.JsonMapper.ToObject<AudioSteamInfo[]>(info);
    }

    /// <summary>
    /// The play parameters of a detail's video_dimension and is_panorama: dimension 2 is left-right
    /// 3D, 3 top-bottom 3D, others 2D; panorama 0 is flat, 1 a 360 sphere, 2 a 180 sphere, 3 a cube.
    /// An unknown panorama leaves the model unset.
    /// </summary>
    public static VideoViewparam JudgeVideoViewparam(string videoDimension, string isPanorama)
    {
        VideoViewparam param = new VideoViewparam();
        param.mVideo3DType = videoDimension == "2" ? Video3DType.VideoLR3D : (videoDimension == "3" ? Video3DType.VideoUD3D : Video3DType.Video2D);
        int panorama;
        if (int.TryParse(isPanorama, out panorama) && panorama >= 0 && panorama < _panoramaModels.Length)
        {
            param._videoModelType = _panoramaModels[panorama];
        }
        return param;
    }

    /// <summary>
    /// The player's form of a movie detail: its albums by quality, each with its episodes.
    /// </summary>
    public static OLVideoDetail DecodeDetail(DetailMoviePageVO vo)
    {
        OLVideoDetail detail = new OLVideoDetail();
        detail.Id = vo.data.id;
        detail.Name = vo.data.title;
        detail.MovieTypeId = vo.data.typeid;
        detail.TotalSet = vo.data.total;
        detail.hpic = vo.data.pic;
        detail.video3DType = vo.data.is_3d != 0 ? Video3DType.VideoLR3D : Video3DType.Video2D;
        detail.Albums = new List<AlbumData>();
        foreach (DetailMovieAlbum album in vo.data.albums)
        {
            AlbumData albumData = new AlbumData();
            albumData.AlbumId = album.id;
            albumData.HdType = album.hdtype;
            albumData.SetCount = album.videos.Count;
            albumData.VideoDatas = new List<VideosData>();
            foreach (DetailMovieVideo video in album.videos)
            {
                VideosData videoData = new VideosData();
                videoData.Id = video.id;
                videoData.Seq = video.seq;
                videoData.Title = video.title;
                videoData.PlayUrl = video.url;
                videoData.Start = video.start;
                videoData.End = video.end;
                videoData.IsSlice = video.is_slice == 1;
                albumData.VideoDatas.Add(videoData);
            }
            detail.Albums.Add(albumData);
        }
        return detail;
    }

    /// <summary>
    /// The player's form of a panorama detail: one episode, an album for each quality that has a
    /// play URL.
    /// </summary>
    public static OLVideoDetail DecodePanoramaDetail(PanoramaDetailMoviePageVO vo)
    {
        OLVideoDetail detail = new OLVideoDetail();
        detail.Id = int.Parse(vo.data.res_id);
        detail.Name = vo.data.title;
        detail.MovieTypeId = vo.data.type;
        detail.TotalSet = 1;
        detail.video3DType = JudgeVideoViewparam(vo.data.video_dimension, vo.data.is_panorama).mVideo3DType.Value;
        detail.Albums = new List<AlbumData>();
        foreach (PanoramaVideoAttrs attrs in vo.data.video_attrs)
        {
            if (string.IsNullOrEmpty(attrs.play_url))
            {
                continue;
            }
            AlbumData album = new AlbumData();
            album.HdType = attrs.definition_name;
            album.SetCount = 1;
            VideosData video = new VideosData();
            video.Id = detail.Id;
            video.Seq = 1;
            video.Title = vo.data.title;
            video.PlayUrl = attrs.play_url;
            album.VideoDatas = new List<VideosData> { video };
            detail.Albums.Add(album);
        }
        return detail;
    }

    /// <summary>
    /// Fetches the live detail at url, relative to the resource server, for the callback.
    /// </summary>
    public static void DecodeLiveVO(string url, System.Action<DetailLivePageVO> callback)
    {
        App.Server.Get<DetailLivePageVO>(App.Server.currentResourceServerUri + url, new Dictionary<string, string>(), callback);
    }

    /// <summary>
    /// The player's form of a live detail: its streams by quality; a room past its
    /// live_end_time has status 2, ended.
    /// </summary>
    public static LiveSteamInfo DecodeLiveStream(DetailLivePageVO vo)
    {
        if (vo == null || vo.data == null)
        {
            return null;
        }
        LiveSteamInfo info = new LiveSteamInfo();
        info.RoomId = int.Parse(vo.data.id);
        info.RoomName = vo.data.title;
        info.VideoName = vo.data.title;
        long end;
        info.RoomStatus = long.TryParse(vo.data.live_end_time, out end) && end < UtilsTools.getMillTime() ? 2 : 1;
        info.Is3D = JudgeVideoViewparam(vo.data.video_dimension, vo.data.is_panorama).mVideo3DType.Value;
        foreach (PanoramaVideoAttrs attrs in vo.data.video_attrs)
        {
            LiveSteamQuality quality = new LiveSteamQuality();
            quality.Quality = attrs.definition_name;
            quality.SteamUrl = attrs.play_url;
            info.QualityList.Add(quality);
        }
        return info;
    }

    /// <summary>
    /// The player's form of a local file; its 3D type and screen come from its video_dimension
    /// and is_panorama, 2D on a 360 sphere when they are unknown.
    /// </summary>
    public static LocalVideoDetail DecodeLocalDetail(LocalData data)
    {
        LocalVideoDetail detail = new LocalVideoDetail();
        detail.name = data.name;
        detail.duration = data.duration;
        detail.videoPath = data.videoPath;
        detail.sourceType = data.sourceType;
        VideoViewparam param = JudgeVideoViewparam(data.video_dimension.ToString(), data.is_panorama.ToString());
        detail.video3Dtype = param.mVideo3DType.Value;
        if (param._videoModelType.HasValue)
        {
            detail.videoModelType = param._videoModelType.Value;
        }
        return detail;
    }

    /// <summary>
    /// The bandwidth of a sliced stream that has the quality name, picked from the player's list
    /// of bandwidths; the highest when several share the name. 0 when none has it, or for
    /// AutoQuality, which the caller takes as "let the stream choose".
    /// </summary>
    public static int ParseSliceBits(int[] sliceBits, string quality)
    {
        int result = 0;
        if (sliceBits == null || string.IsNullOrEmpty(quality))
        {
            return result;
        }
        for (int i = 0; i < sliceBits.Length; i++)
        {
            if (GetSliceQualityName(sliceBits[i]) == quality && sliceBits[i] > result)
            {
                result = sliceBits[i];
            }
        }
        return result;
    }

    /// <summary>
    /// Quality name of a bandwidth: the first quality whose limit is above it, else 4K.
    /// </summary>
    private static string GetSliceQualityName(int bits)
    {
        for (int i = 0; i < _sliceBitLimits.Length; i++)
        {
            if (bits < _sliceBitLimits[i])
            {
                return _sliceQualityNames[i];
            }
        }
        return _sliceQualityNames[_sliceQualityNames.Length - 1];
    }
}
