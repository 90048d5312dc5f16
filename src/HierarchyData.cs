/// <summary>
/// Groups navigation state for a page: nav id, header data, landscape URLs, section name, detail
/// URL and type codes.
/// </summary>
public class  HierarchyData
{
	public int currentNavId = 0;//当前导航id //当前3级专题的parentid
	public HeadData headData;//头部data
	public LandscapeUrlBean landscapeUrlBean;
	public string subActivityName;//横移板块总名称
	public string detailUrl;//url
	public int type = 0;
    public int subType = 0;
}
