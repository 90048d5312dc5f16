/*
 * Reads and writes play history through static Java methods. HistoryDataType (Local or Online)
 * crosses to Java as its int value. A single-record read gets back JSON, which is turned into a
 * HistoryData object. Bulk reads and paged reads return nothing to the caller. The Local and
 * Online wrappers only pick the type and delegate to ReadHistory, ReadAllHistory or WriteHistory.
 */
using JsonFx.Json;

/// <summary>
/// Android 播放历史服务
/// </summary>
public class AndroidHistoryService : AndroidServiceBase, IHistoryService, IService
{
    private const string JavaClassName = "com.velnelor.mj.unity.UnityHistoryBusiness";

    public AndroidHistoryService() : base(JavaClassName)
    {
    }

    public void ReadAllHistory(HistoryDataType type)
    {
        JavaObject.CallStatic("readAllFromHistory", (int)type);
    }

    public void ReadAllLocalHistory()
    {
        // Same call as ReadAllHistory with the Local type.
        ReadAllHistory(HistoryDataType.Local);
    }

    public void ReadAllOnlineHistory()
    {
        ReadAllHistory(HistoryDataType.Online);
    }

    public HistoryData ReadHistory(string value, HistoryDataType type)
    {
        // value is matched by the Java side as a name for Local or an id for Online, according to
        // the wrapper that calls this.
        string json = JavaObject.CallStatic<string>("readFromHistory", value, (int)type);
        // A null or empty JSON string means no record, and the method returns null, so callers of
        // both read wrappers must handle null.
        if (string.IsNullOrEmpty(json))
        {
            return null;
        }
        return JsonReader.Deserialize<HistoryData>(json);
    }

    public void ReadHistoryByPage(int page, int count)
    {
        // Paging goes to queryCinemaHistory with page and count as given; no history type is
        // passed.
        JavaObject.CallStatic("queryCinemaHistory", page, count);
    }

    public HistoryData ReadLocalHistoryByName(string videoName)
    {
        return ReadHistory(videoName, HistoryDataType.Local);
    }

    public HistoryData ReadOnlineHistoryById(string videoID)
    {
        return ReadHistory(videoID, HistoryDataType.Online);
    }

    public void WriteHistory(HistoryData data)
    {
        // A null record is ignored without calling Java.
        if (data == null)
        {
            return;
        }
        string json = JsonWriter.Serialize(data);
        // No history type is passed to Java, so whatever separates local from online records must
        // be carried inside the serialized data.
        JavaObject.CallStatic("writeToHistory", json);
    }

    public void WriteLocalHistory(HistoryData data)
    {
        // Identical to WriteOnlineHistroy; both end in the same WriteHistory call.
        WriteHistory(data);
    }

    public void WriteOnlineHistroy(HistoryData data)
    {
        WriteHistory(data);
    }
}
