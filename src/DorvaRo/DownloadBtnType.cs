namespace DorvaRo
{
    /// <summary>
    /// The states of a download button that Test shows.
    /// </summary>
    public enum DownloadBtnType
    {
        normal,
        downloading,
        open,
    }
}
