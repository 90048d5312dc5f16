/*
 * Carries optional presets for starting playback (3D layout, projection model, decoder, quality,
 * episode and start position) plus two tracking fields. Nullable members stay null when they are
 * not set, and the setters convert raw integer codes through VideoDataUtils.
 */
using AlvoMex;


/// <summary>
/// 视频播放预处理参数
/// </summary>
public class VideoViewparam
{
    /// <summary>
    /// Created lazily and shared, so a change made through NoneValue is seen by every later user of
    /// it.
    /// </summary>
    private static VideoViewparam _noneValue;
    public static VideoViewparam NoneValue
    {
        get
        {
            if (_noneValue == null)
            {
                _noneValue = new VideoViewparam();
            }
            return _noneValue;
        }
    }

    /// <summary>
    /// 设置3D类型
    /// </summary>
    /// <param name="value"></param>
    public void Set3DType(int value)
    {
        // Code 0 leaves the 3D type unset, while _localVideoType still takes the raw cast; 0 is
        // the value shared by Video3DType_None and LocalPanorama, and an unlisted code is kept as
        // a bare number.
        if (value == 0)
        {
            mVideo3DType = null;
        }
        else
        {
            mVideo3DType = VideoDataUtils.GetVideo3DTypeEnum(value);
        }
        _localVideoType = (LocalVideoType)value;
    }

    public void SetVideoModelType(int value)
    {
        // Code 0 gives the sphere default; other codes are read as LocalVideoType before
        // conversion.
        if (value == 0)
            _videoModelType = VideoModelType.Mode_Sphere360;
        else
            _videoModelType = VideoDataUtils.GetVideoModelTypeEnum((LocalVideoType)value);
    }

    public void SetReportData(string detailUrl, string pageType, int tpos = 0)
    {
        this.detailUrl = detailUrl;
        this.pageType = pageType;
        // tpos defaults to 0 when omitted.
        this.mTpos = tpos;
    }

    public Video3DType? mVideo3DType;
    public BraneTroType? mDecodeType;
    public string mSelectQuality;
    public int? mPlaySet;
    public int? mStartPos;
    public int mTpos;

    public LocalVideoType? _localVideoType;
    public VideoModelType? _videoModelType;
    public string mLocalfrom;

    /// <summary>
    /// 视频详情页地址，在埋点中使用
    /// </summary>
    public string detailUrl = string.Empty;
    /// <summary>
    /// 请求详情页地址的页面类型，在埋点中使用
    /// </summary>
    public string pageType = "detail";

}
