namespace DorvaRo
{
    /// <summary>
    /// List item types that have no detail page of their own. They follow the content types of
    /// GlobalContentype: a live forum and an H5 page.
    /// </summary>
    public enum CommonListType
    {
        Live = 12, //直播分论坛
        HTML5 = 13, //H5网页
    }
}
