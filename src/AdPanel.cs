/*
 * Shows one ad position's ads in a UIBannar carousel and sends page-view reports. SetAdPosInfo
 * turns each ad's image URL into banner data in the same order, hooks OnBannerSwitch and calls it
 * for the first ad. OnBannerSwitch maps a banner index back to that ad, sets the display interval
 * from keep_time and starts one report request per pv URL. The plain classes below hold the
 * deserialized ad and device fields.
 */
using System.Collections;
using System.Collections.Generic;
using DorvaRo;
using UnityEngine;

public class AdPanel : MonoBehaviour
{

    // attribute
    public UIBannar     m_bannar;
	
    /// <summary>
    /// Kept so OnBannerSwitch can look up ads[index] for the banner being shown.
    /// </summary>
    private AdPosInfo   m_posInfo = null;


    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SetAdPosInfo(AdPosInfo info)
    {
        if (m_bannar == null)
        {
            // Falls back to a UIBannar on the same object; without one the method returns and the
            // stored info is left unchanged.
            m_bannar = gameObject.GetComponent<UIBannar>();
        }
        if (m_bannar == null)
        {
            return;
        }
        m_posInfo = info;

        // clear
        m_bannar.Clear();

        List<UIBannar.BannarData> datalist = new List<UIBannar.BannarData>();
        // Banner i comes from ads[i], which is the index OnBannerSwitch relies on.
        for (int index = 0; index < info.ads.Length; index++)
        {
            UIBannar.BannarData item = new UIBannar.BannarData();
            item.picUrl = info.ads[index].ad_url;
            datalist.Add(item);
        }

        m_bannar.CreateBannar(datalist.ToArray());

        // call back
        m_bannar.OnSwitch = OnBannerSwitch;

        // Applies the first ad's interval and reports it right away; with no ads, the range check
        // in OnBannerSwitch returns.
        OnBannerSwitch(0);
    }

    private void OnBannerSwitch(int index)
    {
        if (m_posInfo == null
            || m_posInfo.ads == null
            || index < 0 || index >= m_posInfo.ads.Length)
        {
            return;
        }

        // keep_time is passed straight to the banner as its interval.
        m_bannar.interval = m_posInfo.ads[index].keep_time;

        string[] pvList = m_posInfo.ads[index].pv;
        if (pvList == null) return;

        for (int index2 = 0; index2 < pvList.Length; index2++)
        {
            // Every pv URL gets its own coroutine, and the coroutines run at the same time.
            StartCoroutine(sendPVReport(pvList[index2]));
        }
    }

    private IEnumerator sendPVReport(string rul)
    {
        WWW w = new WWW(rul);
        // Polls once per frame until the request ends; errors are logged and the response body is
        // ignored.
        while (!w.isDone)
        {
            yield return new WaitForEndOfFrame();
        }

        if (w.error != null)
        {
            Debug.LogError(w.error);
        }
        w.Dispose();
    }
}

public class AdInfo
{
    public string   ad_id;
    public string   ad_url;
    public int      keep_time;
    public string[] pv;
}


public class AdPosInfo
{
    public string pos_id;
    public AdInfo[] ads;
}

public class AdVO
{
    public AdPosInfo[] m_posInfo;
}

public class AdDeviceInfo
{
    public string device    = string.Empty;
    public string brand     = string.Empty;
    public string net       = string.Empty;
    public string appver    = string.Empty;
    public string gid       = string.Empty;
    public string os        = string.Empty;
    public string osver     = string.Empty;
    public string uid       = string.Empty;
}
