/*
 * Turns the all-string JSON form of a history page into typed status and total fields.
 */
using System;
using AlvoMex;

public class HistoryDataList
{
    public int status;
    public string status_msg;
    public int total;
    public HistoryData[] data;

    public HistoryDataList()
    {
    }

    public HistoryDataList(HistoryDataListJson json)
    {
        // Int32.Parse throws on a null or non-numeric status or total, and json.data must be
        // non-null. The entries are the same HistoryData objects, not copies.
        status = Int32.Parse(json.status);
        status_msg = json.status_msg;
        total = Int32.Parse(json.total);
        data = new HistoryData[json.data.Length];
        for (int i = 0; i < data.Length; i++)
        {
            data[i] = json.data[i];
        }
    }
}

public class HistoryDataListJson
{
    public string status;
    public string status_msg;
    public string total;
    public HistoryData[] data;
}
