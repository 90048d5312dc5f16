// Stands in for the VR head SDK: the table of glasses the SDK knows.
using Newtonsoft.Json.Linq;

/// <summary>
/// One kind of glasses: its key, the ids and names the SDK reports for it, and its field of view.
/// </summary>
internal class GlassesInfo
{
    /// <summary>
    /// The glasses the SDK knows. The first is also the answer for a key it does not know.
    /// </summary>
    internal static readonly GlassesInfo[] Known = new GlassesInfo[]
    {
        new GlassesInfo("ALROLIA_M3", "2016-05", 1, 3, 9, "Alrolia III", "Alrolia 三代", 90),
        new GlassesInfo("ALROLIA_M5", "2017-09", 1, 8, 16, "Alrolia V", "Alrolia 五代", 96)
    };

    private readonly string _releaseDate;
    private readonly int _manufacturerId;
    private readonly int _productId;
    private readonly int _glassId;
    private readonly string _englishName;
    private readonly string _chineseName;

    private GlassesInfo(string key, string releaseDate, int manufacturerId, int productId, int glassId,
        string englishName, string chineseName, int fov)
    {
        Key = key;
        _releaseDate = releaseDate;
        _manufacturerId = manufacturerId;
        _productId = productId;
        _glassId = glassId;
        _englishName = englishName;
        _chineseName = chineseName;
        Fov = fov;
    }

    internal string Key { get; private set; }

    /// <summary>
    /// Field of view in degrees.
    /// </summary>
    internal int Fov { get; private set; }

    /// <summary>
    /// The glasses with that key (case ignored), or the first of the table.
    /// </summary>
    internal static GlassesInfo Find(string key)
    {
        if (!string.IsNullOrEmpty(key))
        {
            for (int i = 0; i < Known.Length; i++)
            {
                if (string.Equals(Known[i].Key, key, System.StringComparison.OrdinalIgnoreCase))
                {
                    return Known[i];
                }
            }
        }
        return Known[0];
    }

    /// <summary>
    /// The description as JSON: ClassName, ReleaseDate, and Manufacturer, Product and Glass, each
    /// with URL, ID and Display. Display is Chinese for language "zh", English otherwise.
    /// </summary>
    internal string ToJson(string language)
    {
        string name = language == "zh" ? _chineseName : _englishName;
        JObject json = new JObject();
        json["ClassName"] = Key;
        json["ReleaseDate"] = _releaseDate;
        json["Manufacturer"] = Part(_manufacturerId, language == "zh" ? "Alrolia 公司" : "Alrolia Inc.");
        json["Product"] = Part(_productId, name);
        json["Glass"] = Part(_glassId, name + " " + Fov + "°");
        return json.ToString(Newtonsoft.Json.Formatting.None);
    }

    private static JObject Part(int id, string display)
    {
        JObject part = new JObject();
        part["URL"] = string.Empty;
        part["ID"] = id;
        part["Display"] = display;
        return part;
    }
}
