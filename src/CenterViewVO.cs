using System.Collections.Generic;

/// <summary>
/// The list starts empty, never null, so callers can add to it directly.
/// </summary>
public class CenterViewVO : BaseViewVO {
    //view list 图片资源列表
    public List<string> imageList = new List<string>();
}
