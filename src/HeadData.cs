public  class HeadData  {
	/// <summary>
	/// HierarchyData has its own currentNavId, and nothing here keeps the two in step.
	/// </summary>
	public int currentNavId = 0;//当前导航id //当前3级专题的parentid
	public string headUrl;//头部地址
}
