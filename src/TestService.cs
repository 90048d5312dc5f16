/*
 * Exercises platform services once for manual checking. Test first registers a handler for
 * downloaded data, then logs and sets the volume, requests download info, and sets and logs the
 * brightness.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// for test
/// </summary>
public class TestService
{
    private TestService() {}

    private readonly static TestService _instance = new TestService();

    public static TestService Instance { get { return _instance; } }

    public void Test()
    {
        Register();
        
        Debug.Log("zl->Current Volume:" + Services.PublicService.GetVolumeCurrent());
        // Logs the value about to be set, 10, not a read-back.
        Debug.Log("zl->Current Volume:" + 10);
        Services.PublicService.SetVolumeCurrent(10);

		Services.DownloadService.GetDownloadInfo ();
		
		Services.PublicService.SetBrightnessUser (10);
        Debug.Log("zl->Brightness:" + Services.PublicService.GetBrightnessUser());
    }

	private void Register()
	{
		// Assignment replaces whatever handler DownloadedCallback held.
		AndroidCallback.Instance.DownloadedCallback = OnDownloadedData;
	}

	private void OnDownloadedData(DownloadedData[] datas)
	{
		// datas must not be null, because foreach over null throws.
		foreach (DownloadedData data in datas) 
        {
		    Debug.Log ("zl->DownloadedData:" + data.title);
        }
	}

}
