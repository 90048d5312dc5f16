namespace DorvaRo
{
    /// <summary>
    /// One page of a topic's list document.
    /// </summary>
    public class TopticListVO
    {
        public CommonListData data;
    }
}
