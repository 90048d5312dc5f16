namespace DorvaRo
{
    /// <summary>
    /// A panorama picture's detail document.
    /// </summary>
    public class PanoramaPictureDetailPageVO
    {
        public PanoramaPictureDetailPageData data;
    }
}
