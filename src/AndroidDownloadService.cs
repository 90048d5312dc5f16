/*
 * Bridges download operations from Unity to static Java methods on the class named by
 * JavaClassName, which is passed to the base constructor. Arguments go across in one of two ways:
 * as separate values, or as a single JSON string that JsonWriter builds from the whole
 * DownloadData object. Query methods return the Java result as it comes back. The state queries
 * cast the returned int into a C# enum. StartDownload is the only method that checks network
 * reachability before it calls Java.
 */
using JsonFx.Json;
using UnityEngine;

/// <summary>
/// Android 下载服务
/// </summary>
public sealed class AndroidDownloadService : AndroidServiceBase, IDownloadService, IService
{
    private const string JavaClassName = "com.velnelor.mj.unity.UnityDownloadBusiness";

    public AndroidDownloadService() : base(JavaClassName)
    {
    }

    public void DeleteDownload(DownloadData data)
    {
        // The whole DownloadData object is serialized, so the Java side gets every public field,
        // not just an identifier.
        string json = JsonWriter.Serialize(data);
        JavaObject.CallStatic("deleteDownload", json);
    }

    public string GetDownloadedDataURL(int type, string id, string title, string downloadURL)
    {
        return JavaObject.CallStatic<string>("getDownloadFilePath", type, id, title, downloadURL);
    }

    public string GetDownloadFolderPath(int resType)
    {
        return JavaObject.CallStatic<string>("getDownloadFolderPath", resType);
    }

    public void GetDownloadInfo()
    {
        JavaObject.CallStatic("getDownloadInfoData");
    }

    public DownloadStateType GetDownloadState(int type, string id, string title, string downloadURL)
    {
        // The item is identified by type, id, title and URL together, the same four values that
        // GetDownloadedDataURL takes.
        int state = JavaObject.CallStatic<int>("getDownloadState", type, id, title, downloadURL);
        // The int is cast to the enum unchecked, so a number with no matching member still comes
        // back as a DownloadStateType value.
        return (DownloadStateType)state;
    }

    public GameDownloadStateType GetGameDownloadState(int resType, string resTitle, string downloadURL, string packageName, int versionCode)
    {
        // The game-state lookup also takes the package name and version code, so the returned
        // state can depend on the installed app as well as the download.
        int state = JavaObject.CallStatic<int>("getGameDownloadState", resType, resTitle, downloadURL, packageName, versionCode);
        return (GameDownloadStateType)state;
    }

    public void PauseDownload(DownloadData data)
    {
        Debug.Log("PauseDownload" + data.title);
        string json = JsonWriter.Serialize(data);
        JavaObject.CallStatic("pauseDownload", json);
    }

    public void StartDownload(DownloadData data)
    {
        // When the network is unreachable, no Java call is made; the request is dropped and the
        // network-error view is requested instead.
        if (!Services.PublicService.IsNetWorkReachable())
        {
            // Nothing is queued here, so the caller must call StartDownload again once the network
            // is back.
            App.Notifier.SendNotification("OpenNetErrorViewAction");
        }
        else
        {
            Debug.Log("StartDownload" + data.title);
            string json = JsonWriter.Serialize(data);
            JavaObject.CallStatic("startDownload", json);
        }
    }

    public void StartAll()
    {
        Debug.Log("Unity StartAll");
        JavaObject.CallStatic("startAll");
    }

    public void StopAll()
    {
        Debug.Log("Unity StopAll");
        JavaObject.CallStatic("stopAll");
    }

    public void GetAllDownload()
    {
        Debug.Log("Unity GetAllDownload");
        JavaObject.CallStatic("getAllDownload");
    }
}
