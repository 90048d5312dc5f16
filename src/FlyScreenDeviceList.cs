using LitJson;

public class FlyScreenDeviceList
{
    private static FlyScreenDeviceList instance;

    public FlyScreenDevice mFlyScreenDevice;

    /// <summary>
    /// The device being browsed; FlyScreenDeviceResource.Parse builds its addresses from them.
    /// </summary>
    public static string CurrentDeviceIP;
    public static string CurrentDeviceport;


    private FlyScreenDeviceList()
    {
    }

    public static FlyScreenDeviceList Instance()
    {
        if (instance == null)
        {
            instance = new FlyScreenDeviceList();
        }

        return instance;
    }
}
