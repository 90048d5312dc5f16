using System.Collections.Generic;

/// <summary>
/// Same shape as CenterViewVO; the list starts empty, never null.
/// </summary>
public class SideViewVO : BaseViewVO {
    //view list 图片资源列表
    public List<string> imageList = new List<string>();
}
