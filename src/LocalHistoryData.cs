using AlvoMex;

/// <summary>
/// 视频历史记录数据
/// </summary>
public class LocalHistoryData
{
    public string name;
    public string type;    // 历史记录视频类型
    public int duration;    // 视频时长
    public int size;    // 视频大小 本地视频可用
    public string path;    // 视频路径 本地视频可用
    public int last_play_time;    // 最后播放时间
    public int is_3d;
    public string media_type;
    public long last_play_data;    // 上次播放日期

    public LocalHistoryData()
    {
    }

    public LocalHistoryData(HistoryData data)
    {
        name = data.videoTitle;
        // Stores the BraneTroType member name. A playType with no matching member yields its
        // number as text instead.
        type = ((BraneTroType)data.playType).ToString();
        duration = data.totalDuration;
        // HistoryData carries no size, so size is fixed at 0.
        size = 0;
        path = data.videoPlayUrl;
        last_play_time = data.playDuration;
        is_3d = data.video3dType;
        media_type = string.Empty;
        last_play_data = data.playTimestamp;
    }
}
