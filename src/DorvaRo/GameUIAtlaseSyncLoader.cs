namespace DorvaRo
{
    /// <summary>
    /// The loader of a UI atlas, which the UI already holds: it finishes at once.
    /// </summary>
    public class GameUIAtlaseSyncLoader : BaseLoader
    {
    }
}
