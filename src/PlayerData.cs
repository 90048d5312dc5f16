/// <summary>
/// What the program remembers of the user's choices while it runs.
/// </summary>
public static class PlayerData
{
    /// <summary>
    /// The skin (SkinManager.SkinType) shown now.
    /// </summary>
    public static int CurrentSkinIndex { get; set; }
}
