/*
 * Builds HTTP addresses for a resource on the device being browsed from a LitJson entry, and holds
 * a lazily created singleton list wrapper.
 */
using LitJson;

public class FlyScreenDeviceResource
{
    public string name;
    public string bDir;
    public string uri;
    public string md5Sum;
    public string path;
    public string pic_url;

    public FlyScreenDeviceResource()
	{
    }

    public void Parse(JsonData data)
    {
        name = data["name"].ToString();
        uri = data["uri"].ToString();
        bDir = data["bDir"].ToString();
        md5Sum = data["md5Sum"].ToString();
        pic_url = "http://"+ FlyScreenDeviceList.CurrentDeviceIP + ":" + FlyScreenDeviceList.CurrentDeviceport + uri+"?snap={\"mode\":\"0\"}&md5=" + md5Sum;
        path = "http://" + FlyScreenDeviceList.CurrentDeviceIP + ":" + FlyScreenDeviceList.CurrentDeviceport + uri;
    }
}

public class FlyScreenDeviceResourceList
{
    private static FlyScreenDeviceResourceList instance;

    public FlyScreenResource mFlyScreenResour;

    private FlyScreenDeviceResourceList()
    {
    }

    public static FlyScreenDeviceResourceList Instance()
    {
        if (instance == null)
        {
            instance = new FlyScreenDeviceResourceList();
        }

        return instance;
    }
}
