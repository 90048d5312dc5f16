using AlvoMex;

/// <summary>
/// for http history data
/// </summary>
public class HistoryData
{
    public int type;    // 历史记录视频类型
    public string videoId;    // 视频ID
    public string videoTitle;    // 历史记录视频名
    public string videoImg;    // 历史记录视频图片
    public string videoPlayUrl;    // 播放链接
    public int videoSet;    // 视频集数
    public int lastSetIndex;    // 上次播放集数
    public int videoType;
    public int video3dType;    // 3d类型
    public int totalDuration;    // 视频时长
    public int playDuration;    // 上次播放进度
    public int playFinished;    // 是否播放
    public long playTimestamp;    // 上次播放日期
    /// <summary>
    /// LocalHistoryData casts this value to BraneTroType.
    /// </summary>
    public int playType;    // 播放器类型
    public string videoClarity;
    public int resType;    // 资源ID
    public string detailUrl;    // 详情地址
    public int audioTrack;

    public HistoryData()
    {
    }

    /// <summary>
    /// Sets only type; every other field keeps its default.
    /// </summary>
    public HistoryData(int historyType)
    {
        type = historyType;
    }
}
