using LitJson;

public class FlyScreenDeviceList
{
    private static FlyScreenDeviceList instance;

    /// <summary>
    /// FlyScreenDeviceResource.Parse reads ip and port from this field.
    /// </summary>
    public FlyScreenDevice mFlyScreenDevice;

    /// <summary>
    /// These statics are separate from mFlyScreenDevice, and nothing here keeps them in step.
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
