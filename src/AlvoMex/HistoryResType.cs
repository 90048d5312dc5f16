namespace AlvoMex
{
    /// <summary>
    /// Kind of an online history record: 1 replays in the flat player, 2 in the panorama player.
    /// </summary>
    public enum HistoryResType
    {
        ORDINARY = 1, //普通视频
        PANORAMA = 2, //全景视频
    }
}
