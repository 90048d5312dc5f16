namespace DorvaRo
{
    /// <summary>
    /// An application's or game's detail document.
    /// </summary>
    public class DetailAppPageVO
    {
    }
}
