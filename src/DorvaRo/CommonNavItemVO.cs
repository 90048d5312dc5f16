namespace DorvaRo
{
    /// <summary>
    /// A page's navigation document: the entries of its left column.
    /// </summary>
    public class CommonNavItemVO
    {
        public CommonNavItemData data;
    }

    public class CommonNavItemData
    {
        public CommonNavLeftData[] left_nav; //左侧导航
    }
}
