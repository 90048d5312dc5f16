namespace DorvaRo
{
    /// <summary>
    /// A roaming tour's detail document.
    /// </summary>
    public class PanoramaRoamDetailPageVO
    {
        public PanoramaRoamDetailPageData data;
    }
}
