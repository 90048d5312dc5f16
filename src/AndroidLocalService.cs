/*
 * Forwards requests for local video, FlyScreen browsing, device lists and socket checks to static
 * Java methods. Most methods pass their arguments straight through and return nothing. DeleteFile,
 * GetFlyScreenCurrent and GetDeviceURL return the Java result directly. Several C# names differ
 * from the Java methods they call, for example GetFlyScreenForward calls forwardDir.
 */
using UnityEngine;

/// <summary>
/// Android 本地资源服务
/// </summary>
public sealed class AndroidLocalService : AndroidServiceBase, ILocalService, IService
{
    private const string JavaClassName = "com.velnelor.mj.unity.UnityLocalBusiness";

    public AndroidLocalService() : base(JavaClassName)
    {
    }

    public bool DeleteFile(string path)
    {
        // The bool from the Java deleteFile method is returned as it is.
        return JavaObject.CallStatic<bool>("deleteFile", path);
    }

    public void GetVideoData()
    {
        JavaObject.CallStatic("getLocalVideoData");
    }

    public void GetVideoType(string videoPath)
    {
        JavaObject.CallStatic("getVideoType", videoPath);
    }

    public void GetFlyScreenData()
    {
        JavaObject.CallStatic("getFlyScreenData");
    }

    public void GetFlyScreenType(string videoPath)
    {
        JavaObject.CallStatic("getFlyScreenType", videoPath);
    }

    public void GetFlyScreenForward(string url)
    {
        // The URL is passed to forwardDir; GetFlyScreenBack calls the matching backDir with no
        // argument.
        JavaObject.CallStatic("forwardDir", url);
    }

    public void GetFlyScreenBack()
    {
        JavaObject.CallStatic("backDir");
    }

    public void InitFlyScreen()
    {
        JavaObject.CallStatic("flyScreenInit");
    }

    public void FreshDevices()
    {
        // Every refresh reruns the FlyScreen init before it asks Java to refresh the device list,
        // so the two calls always run in that order.
        InitFlyScreen();
        JavaObject.CallStatic("freshDevlistClick");
    }

    public void GetDeviceResources(string id, bool flag)
    {
        // The device id and flag are forwarded unchanged to getDeviceResourceList.
        JavaObject.CallStatic("getDeviceResourceList", id, flag);
    }

    public void CheckSokect(string ip)
    {
        Debug.LogError("CheckSokect");
        // The IP string is passed to Java unchecked, after an error-level log entry is written.
        JavaObject.CallStatic("checkSokect", ip);
    }

    public bool GetFlyScreenCurrent()
    {
        // Maps to the Java method getCurrentDirectory and returns its bool.
        return JavaObject.CallStatic<bool>("getCurrentDirectory");
    }

    public string GetDeviceURL()
    {
        return JavaObject.CallStatic<string>("getDeviceURL");
    }
}
