namespace DorvaRo
{
    /// <summary>
    /// The header of a launch level: the nav document to load and the tab to select.
    /// </summary>
    public class VerticalVersionHeadData
    {
        public string currentNavId; //当前导航id
        public string headUrl; //头部地址
    }
}
