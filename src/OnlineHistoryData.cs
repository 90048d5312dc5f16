/*
 * An online-video history entry, filled by copying fields out of a HistoryData.
 */
using AlvoMex;

/// <summary>
/// 在线视频历史记录数据
/// </summary>
public class OnlineHistoryData
{
    public string videoId;    // 视频ID
    public int setCount;    // 视频集数
    public string name;    // 历史记录视频名
    public int duration;    // 视频时长
    public string playUrl;    // 播放链接
    /// <summary>
    /// The converting constructor does not set typeId, so it stays 0 there.
    /// </summary>
    public int typeId;    // 资源ID
    public int video3dType;    // 3d类型
    public int lastSetIndex;    // 上次播放集数
    public int lastProgress;    // 上次播放进度
    public int playFinished;    // 是否播放完毕

    public OnlineHistoryData()
    {
    }

    /// <summary>
    /// 从HistoryData转换
    /// </summary>
    /// <param name="data"></param>
    public OnlineHistoryData(HistoryData data)
    {
        // Fields are renamed on the way: videoSet becomes setCount, videoTitle becomes name,
        // totalDuration becomes duration and playDuration becomes lastProgress. type, resType,
        // playType, playTimestamp and others are not carried over.
        videoId = data.videoId;
        setCount = data.videoSet;
        name = data.videoTitle;
        duration = data.totalDuration;
        playUrl = data.videoPlayUrl;
        video3dType = data.video3dType;
        lastSetIndex = data.lastSetIndex;
        lastProgress = data.playDuration;
        playFinished = data.playFinished;
    }
}
