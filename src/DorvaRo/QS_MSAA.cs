namespace DorvaRo
{
    /// <summary>
    /// Anti-aliasing: the number of samples a pixel takes.
    /// </summary>
    public enum QS_MSAA
    {
        x1 = 1,
        x2 = 2,
        x4 = 4
    }
}
