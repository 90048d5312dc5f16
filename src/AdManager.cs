/*
 * Fetches ad positions for a video scene from a server and fills banner panels with them. Device
 * details are read once as JSON from the public service and go into the request query.
 * StartVideoPlayerAd hides the current panels, picks panels from m_panelStorage by scene type, and
 * sends the request. Its callback stores the returned positions, and RefreshAd pairs them with the
 * chosen panels by index. RefreshAd works only when both m_panels and m_adPos are set, and HidAd
 * clears both.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using JsonFx.Json;

public class AdManager : MonoBehaviour
{
    /// <summary>
    /// Pool of panels. StartVideoPlayerAd reads indexes 0 and 1 for scene type 1 and index 2 for
    /// scene type 2.
    /// </summary>
    public AdPanel[] m_panelStorage;

    private AdPanel[]       m_panels;
    private AdPosInfo[]     m_adPos;
    /// <summary>
    /// Filled lazily by InitDeviceInfo and reused on every later call.
    /// </summary>
    private AdDeviceInfo    m_deviceInfo = null;

    // Use this for initialization
    void Start()
    {
        InitDeviceInfo();
    }

    public void SetPanels(AdPanel[] panels)
    {
        m_panels = panels;
    }

    public void RefreshAd()
    {
        // Returns early if the server reply has not arrived yet or the panels were hidden.
        if (m_panels == null || m_adPos == null)
        {
            return;
        }

        // Pairs by index up to the shorter array; for example, 3 positions and 2 panels fill 2
        // panels and leave the third position unused.
        for (int index =0; index < m_adPos.Length && index < m_panels.Length; index ++)
        {
            m_panels[index].gameObject.SetActive(true);
            m_panels[index].SetAdPosInfo(m_adPos[index]);
        }
    }

    public void InitDeviceInfo()
    {
        if (m_deviceInfo == null)
        {
            string deviceInfo = Services.PublicService.GetADDeviceInfo();
            m_deviceInfo = JsonReader.Deserialize<AdDeviceInfo>(deviceInfo);
        }
    }

    public void HidAd()
    {
        if (m_panels == null)
        {
            return;
        }

        for (int index =0; index < m_panels.Length; index ++)
        {
            m_panels[index].gameObject.SetActive(false);
        }

        // Clearing both makes any RefreshAd before the next reply return early.
        m_panels = null;
        m_adPos = null;
    }

    public void StartVideoPlayerAd(int sceneType)
    {
        InitDeviceInfo();
        // Any scene type other than 1 or 2 leaves m_panels null, so the reply is stored but
        // nothing is shown.
        HidAd();
        if (m_panelStorage != null)
        {
            if (sceneType == 1)
            {
                AdPanel[] panels = { m_panelStorage[0], m_panelStorage[1] };
                SetPanels(panels);
            }
            else if (sceneType == 2)
            {
                AdPanel[] panels = { m_panelStorage[2] };
                SetPanels(panels);
            }
        }

        string request = "http://ads.example/Consultation/web.php" +
                         "?id=vr_cinema" +
                         "&scene_id=" + sceneType +
                         "&res_type_id= &res_id= " +
                         "&jx=" + m_deviceInfo.device +
                         "&dvc=" + m_deviceInfo.brand +
                         "&net=" + m_deviceInfo.net +
                         "&aver=" + m_deviceInfo.appver +
                         "&cnid=" + m_deviceInfo.gid +
                         "&os=" + m_deviceInfo.os +
                         "&osver=" + m_deviceInfo.osver +
                         "&uid=" + m_deviceInfo.uid;

        // Uri.AbsoluteUri percent-escapes characters such as the spaces after res_type_id= and
        // res_id=.
        Uri url = new Uri(request);
        request = url.AbsoluteUri;
        Dictionary<string, string> dic = new Dictionary<string, string>();
        // An empty header dictionary is passed; the callback replaces m_adPos and redraws at once.
        App.Server.Get<AdPosInfo[]>(request, dic, delegate(AdPosInfo[] vo)
        {
            m_adPos = vo;
            RefreshAd();
			
            return;
        });
    }


}
