namespace DorvaRo
{
    /// <summary>
    /// Wi-Fi signal as the device reports it (0 to 3). The best level, 3, and -1 (unknown) have no
    /// member; the status bar shows them as the full signal.
    /// </summary>
    public enum WifiLevel
    {
        Bad = 0,
        Good = 1,
        Better = 2,
    }
}
