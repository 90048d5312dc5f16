using System;
using Services;
using AlvoMex;

/// <summary>
/// windows history service
/// </summary>
public class WindowsHistoryService : WindowsServiceBase, IHistoryService
{
    /// <summary>
    /// One slot shared by all reads and writes. Each write replaces it, and every read returns the
    /// last written record whatever the key or type, or null before any write.
    /// </summary>
    private HistoryData CurHistory;

    /// <summary>
    /// Get All HistoryData by Type
    /// </summary>
    /// <param name="type"></param>
    public void ReadAllHistory(HistoryDataType type)
    {
    }

    /// <summary>
    /// Get All Local HistoryData
    /// </summary>
    public void ReadAllLocalHistory()
    {
    }

    /// <summary>
    /// Get A1l Online HistoryDalta
    /// </summary>
    public void ReadAllOnlineHistory()
    {
    }

    /// <summary>
    /// Return HistoryData by videoID and Type
    /// </summary>
    /// <param name="value"></param>
    /// <param name="type"></param>
    /// <returns></returns>
    public HistoryData ReadHistory(string value, HistoryDataType type)
    {
        return CurHistory;
    }

    /// <summary>
    /// Read History By Page
    /// </summary>
    /// <param name="page"></param>
    /// <param name="count"></param>
    public void ReadHistoryByPage(int page, int count)
    {
        // count sets the number of items, so a negative count throws. total is fixed at 50
        // whatever page or count is passed.
        HistoryDataList history = new HistoryDataList();
        history.total = 50;
        history.status = 1;
        history.status_msg = "1";
        history.data = new HistoryData[count];
        for (int i = 0; i < count; i++)
        {
            history.data[i] = new HistoryData();
            history.data[i].type = 1;
            history.data[i].videoId = "VideoID" + i;
            // This is string concatenation, not addition: page 2 and i 3 give VideoTitle23.
            history.data[i].videoTitle = "VideoTitle" + page + i;
            history.data[i].videoImg = string.Empty;
            history.data[i].videoPlayUrl = string.Empty;
            history.data[i].videoSet = 10 + i;
            history.data[i].lastSetIndex = i;
            history.data[i].videoType = 1;
            history.data[i].video3dType = 1;
            history.data[i].totalDuration = 1000;
            history.data[i].playDuration = 100;
            history.data[i].playFinished = 1;
            history.data[i].playTimestamp = 1000100;
            history.data[i].playType = 1;
            history.data[i].videoClarity = "360";
            history.data[i].resType = 4;
            history.data[i].detailUrl = "1/movie/450450.js";
        }

        // The payload uses HistoryDataListJson, so status and total go out as strings. That is the
        // shape the HistoryDataList(HistoryDataListJson) constructor parses back.
        HistoryDataListJson json = new HistoryDataListJson();
        json.total = "50";
        json.status = "1";
        json.status_msg = "1";
        json.data = new HistoryData[history.data.Length];
        for (int i = 0; i < json.data.Length; i++)
        {
            // Shares the HistoryData objects built above; only the array is new.
            json.data[i] = history.data[i];
        }

        WindowsProxy.Instance.sendHistoryJSONObject(JsonFx.Json.JsonWriter.Serialize(json));
    }

    /// <summary>
    /// Return Local HistoryData by Name
    /// </summary>
    /// <param name="videoName"></param>
    /// <returns></returns>
    public HistoryData ReadLocalHistoryByName(string videoName)
    {
        return CurHistory;
    }

    /// <summary>
    /// Return Online HistoryData by ID
    /// </summary>
    /// <param name="videoID"></param>
    /// <returns></returns>
    public HistoryData ReadOnlineHistoryById(string videoID)
    {
        return CurHistory;
    }

    /// <summary>
    /// Write History
    /// </summary>
    /// <param name="data"></param>
    public void WriteHistory(HistoryData data)
    {
        CurHistory = data;
    }
    /// <summary>
    /// Write Local History
    /// </summary>
    /// <param name="data"></param>
    public void WriteLocalHistory(HistoryData data)
    {
        CurHistory = data;
    }

    /// <summary>
    /// Write Online History
    /// </summary>
    /// <param name="data"></param>
    public void WriteOnlineHistroy(HistoryData data)
    {
        CurHistory = data;
    }
}
