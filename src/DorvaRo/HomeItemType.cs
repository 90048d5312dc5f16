namespace DorvaRo
{
    /// <summary>
    /// Home tile types that open a page of their own instead of a detail page. They follow the
    /// content types of GlobalContentype, so a tile's type tells the two apart.
    /// </summary>
    public enum HomeItemType
    {
        ME_CENTER = 16, //用户中心
        PLAY_AD = 17, //播放广告
        LATEST_AD = 18, //最新视频
    }
}
