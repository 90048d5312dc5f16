namespace DorvaRo
{
    /// <summary>
    /// Looks of a selectable panel: at rest, or with the pointer on it.
    /// </summary>
    public enum SelectabelStateType
    {
        Normal,
        Hover,
    }
}
