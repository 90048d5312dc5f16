namespace DorvaRo
{
    /// <summary>
    /// One page of a paged list document.
    /// </summary>
    public class CommonListVO
    {
    }
}
