namespace DorvaRo
{
    /// <summary>
    /// Called when an area item of a skill hits.
    /// </summary>
    public delegate void hitHandle();
}
