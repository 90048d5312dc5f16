namespace AlvoMex
{
    /// <summary>
    /// States of a player, from loading an online video's detail to its end. None is the state of
    /// a player that plays nothing.
    /// </summary>
    public enum VideoPlayStatus
    {
        None = 0, //空闲
        LoadingDetail, //加载详情
        LoadDetailFailed, //加载详情失败
        HistoryReady, //历史记录就绪
        Preparing, //准备中
        Start, //开始
        Playing, //播放中
        Paused, //暂停
        End, //结束
        Failed, //失败
    }
}
