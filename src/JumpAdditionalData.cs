/// <summary>
/// Jump  Navigation  Entrance
/// </summary>
public class JumpAdditionalData
{
    public enum JumpAddtionType
    {
        Null = 0,       // default
        InstallAPK = 1// installation
    }

    /// <summary>
    /// resType, resId and resTitle are left for the caller to fill in after construction.
    /// </summary>
    public int resType;
    public string resId;
    public string resTitle;

    /// <summary>
    /// Set only by the constructor, to the enum's number: InstallAPK makes it 1 and Null makes it
    /// 0.
    /// </summary>
    public int operate { get; private set; }

    public JumpAdditionalData(JumpAddtionType type)
    {
        operate = (int)type;
    }

    public string ToJson()
    {
        return JsonFx.Json.JsonWriter.Serialize(this);
    }
}
