/*
 * Holds one device entry and fills it from a LitJson object, keeping every value as text, port
 * included.
 */
using LitJson;

public class FlyScreenDevice
{
    public string id;
    public string name;
    public string ip;
    public string port;
    public string lastLoginDate;
    public string icheck;
    public string isLive;

    public FlyScreenDevice()
    {
    }

    /// <summary>
    /// Reads six keys; lastLoginDate is not among them, so Parse leaves it unchanged.
    /// </summary>
    public void Parse(JsonData data)
    {
        id = data["id"].ToString();
        name = data["name"].ToString();
        ip = data["ip"].ToString();
        port = data["port"].ToString();
        icheck = data["icheck"].ToString();
        isLive = data["isLive"].ToString();
    }
}
