namespace DorvaRo
{
    /// <summary>
    /// The page a view shows, in the form handed back to the device when the user leaves the
    /// headset (landscape version): type and subType as numeric strings, the page's address,
    /// its title and resource id, and what to do there.
    /// </summary>
    public class HorizonalVersionData
    {
        public string type; //类型
        public string subType; //子类型
        public string url; //地址
        public string title; //标题
        public string resId; //资源id
        public JumpAdditionalData jaData; //附加操作
    }
}
