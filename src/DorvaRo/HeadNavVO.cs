namespace DorvaRo
{
    /// <summary>
    /// The start nav document: the tabs of the header.
    /// </summary>
    public class HeadNavVO
    {
        public HeadNavData data;
    }

    public class HeadNavData
    {
        public HeadNavItemData[] top_nav; //顶部导航
    }
}
