namespace DorvaRo
{
    /// <summary>
    /// One entry of a list's right filter: a dimension with its options in list, or an option.
    /// keyname and id make the entry's part of the filtered list's address, e.g. "t" and "2"
    /// give "-t2".
    /// </summary>
    public class RightFilterData
    {
        public string id; //编号
        public string keyname; //键名
        public string title; //标题
        public RightFilterData[] list; //选项
    }
}
