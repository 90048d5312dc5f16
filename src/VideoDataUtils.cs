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
        if (quality == VideoQuality.QAuto)
        {
            return AutoQuality;
        }
        return string.Empty;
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
