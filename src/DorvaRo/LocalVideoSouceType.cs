namespace DorvaRo
{
    /// <summary>
    /// Where a local video is read from; LocalData.sourceType holds the number. 0 is a file on the
    /// device, and a socket stream (1) always plays with the CPU player.
    /// </summary>
    public enum LocalVideoSouceType
    {
        Scoket = 1, //局域网流
    }
}
