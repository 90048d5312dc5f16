using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using LitJson;
using UnityEngine;

/// <summary>
/// The JSON client of the content server. The server address is read from the setting
/// Resources/Config/server; request paths are relative to it.
/// </summary>
public class ServerMgr
{
    public const string CONFIG_PATH = "Config/server";

    public string currentResourceServerUri { get; set; }

    public ServerMgr()
    {
        TextAsset config = Resources.Load<TextAsset>(CONFIG_PATH);
        currentResourceServerUri = (string)JsonMapper.ToObject(config.text)["resourceServerUri"];
    }

    /// <summary>
    /// Fetches url with the parameters as its query and hands the reply, read as T, to callback
    /// on the main thread. A failed request or an unreadable reply gives default(T).
    /// </summary>
    public void Get<T>(string url, Dictionary<string, string> parms, Action<T> callback)
    {
        App.Instance.StartCoroutine(Request<T>(AddQuery(url, parms), callback));
    }

    private IEnumerator Request<T>(string url, Action<T> callback)
    {
        WWW www = new WWW(url);
        yield return www;
        T result = default(T);
        if (string.IsNullOrEmpty(www.error))
        {
            try
            {
                result = JsonFx.Json.JsonReader.Deserialize<T>(www.text);
            }
            catch (Exception e)
            {
                Debug.LogError("bad reply from " + url + ": " + e.Message);
            }
        }
        else
        {
            Debug.LogError("request " + url + " failed: " + www.error);
        }
        www.Dispose();
        if (callback != null)
        {
            callback(result);
        }
    }

    private static string AddQuery(string url, Dictionary<string, string> parms)
    {
        if (parms == null || parms.Count == 0)
        {
            return url;
        }
        StringBuilder builder = new StringBuilder(url);
        char separator = url.Contains("?") ? '&' : '?';
        foreach (KeyValuePair<string, string> pair in parms)
        {
            builder.Append(separator).Append(Uri.EscapeDataString(pair.Key)).Append('=').Append(Uri.EscapeDataString(pair.Value));
            separator = '&';
        }
        return builder.ToString();
    }
}
