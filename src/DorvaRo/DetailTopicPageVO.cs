namespace DorvaRo
{
    /// <summary>
    /// A topic's detail document.
    /// </summary>
    public class DetailTopicPageVO
    {
    }
}
