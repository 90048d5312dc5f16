namespace DorvaRo
{
    /// <summary>
    /// Resource types of the downloads, as the detail documents number them.
    /// </summary>
    public enum DownloadType
    {
        Panorama = 4, //360视频
    }
}
