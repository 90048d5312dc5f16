/*
 * FlyScreenItem holds one item's fields as strings, and FlyContentData fills them from LitJson
 * data. SetItemsInfo parses a JSON string and builds one FlyContentData per array element through
 * SetItemInfo. FlyScreenResource exposes three textures set in the inspector and does nothing at
 * start.
 */
using UnityEngine;

public class FlyScreenItem{

	public string Rootpath;	//物品  
	public string name;		//text
	public string parentUrl;//父层url
	public string sizeOrCount;// folder folder  device__file__  sizeormodified 
	public string uri;		//跳转url
	public string ItemTag;//设备类型 already_connected  available not_connected
	public string pic_url;
    
}

public class FlyContentData : FlyScreenItem
{
    public FlyContentData()
    {
    }

    /// <summary>
    /// Each of the seven keys is read and converted with ToString, so every element needs all of
    /// them with non-null values; numbers and booleans end up as their text.
    /// </summary>
    public void SetItemInfo (LitJson.JsonData data)
	{
		Rootpath = data["Rootpath"].ToString();
		name = data["name"].ToString();
		uri = data["uri"].ToString();							
		parentUrl = data["parentUrl"].ToString();			
		ItemTag = data["ItemTag"].ToString();
		sizeOrCount = data["sizeOrCount"].ToString();
		pic_url = data["pic_url"].ToString();
	}

	/// <summary>
	/// The returned list holds FlyContentData objects typed as object; the instance it is called on
	/// is not changed.
	/// </summary>
	public System.Collections.Generic.List<System.Object> SetItemsInfo(string deviceJson)
	{
		var datas = new System.Collections.Generic.List<System.Object>();
		// Malformed JSON throws. Only a top-level array yields items, which are returned; any
		// other shape returns none.
		LitJson.JsonData json = LitJson.JsonMapper.ToObject(deviceJson);                    
		if(json.IsArray)
		{
			for (int i =0;i<json.Count;i++)
			{
				FlyContentData item =new FlyContentData();
				item.SetItemInfo(json[i]);
				datas.Add(item);                        
			}                     
		}  
        Debug.LogWarning("datas count " + datas.Count);
        return datas;
    }
    
}

public class FlyScreenResource : MonoBehaviour {

    public Texture2D icon_folder_back;
    public Texture2D icon_folder;
    public Texture2D icon_device;
    
    void Start () {
	
	}
}
