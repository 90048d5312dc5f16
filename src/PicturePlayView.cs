/*
 * Panorama playback view. The notification handler opens it and calls NormalPlay for one picture
 * or RoamingPlay for a tour; each first builds or reactivates PlayEnvironment. Pictures reach the
 * screen through AroundTextureSetting, which sets PlayEnvironment's renderer texture and is called
 * by ImageStart and LoadAssetsSetting. Session components are added to the normal or roaming
 * object on each play and destroyed in OnClose, which also blanks the texture and resets the
 * camera view.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Horizon.Resource;
using DG.Tweening;
using System;
public class PicturePlayView : BaseView
{
    public static PicturePlayView Instance;

    public enum AssetType
    {
        TypeXML,
        TypeHotSpotTexture,
        TypeAroundTexture,
        TypeVideo,
        TypeAudio,
        TypeJson,
    }

    private ResMgr _resMgr
    {
        get
        {
            return App.ResMgr;
        }
    }

    public GameObject PicturePlayView_Normal;
    public GameObject PicturePlayView_Roaming;

    [SerializeField]
    private GameObject ArroundEnvironment;
    public GameObject PlayEnvironment;

    public string JsonContent;
    public bool Is3D;

    public GameObject m_HotSpot;

    public GameObject HotSpotShowText;//热点提示

    private AudioSource m_AudioSource;

    [SerializeField]
    private DorvaRo.BFButton m_BackButton;
    private void Awake()
    {
        Instance = this;
    }

    public void Start()
    {
        if (null == m_BackButton)
        {
        }
    }

    public void Init()
    {
        // Only the first call builds the environment; later calls just reactivate it, so Is3D is
        // read only the first time.
        if (ArroundEnvironment == null)
        {
            ArroundEnvironment = GameObject.Find("SceneObject");
            PlayEnvironment = new GameObject();
            PlayEnvironment.name = "PlayEnvironment";
        }
        else
        {
            PlayEnvironment.SetActive(true);
            return;
        }

        if (Is3D)
        {
            PlayEnvironment.AddComponent<CreatPlayEnvironment>().m_Is3D = true;
            CreatPlayEnvironment.Instance.InitArroundEnvironment();
        }
        else
        {
            PlayEnvironment.AddComponent<CreatPlayEnvironment>().m_Is3D = false;
            CreatPlayEnvironment.Instance.InitArroundEnvironment();
        }

        PlayEnvironment.transform.SetParent(ArroundEnvironment.transform);
    }

    public override void OnOpen()
    {
        base.OnOpen();
        if (ArroundEnvironment != null)
        {
            PlayEnvironment.SetActive(true);
        }
    }

    public override void OnClose()
    {
        App.Notifier.SendNotification("InputJoystickConnect");
        base.OnClose();

        PicturePlayBtn.Instance.CloseBtn(PicturePlayBtn.BtnType._backButton);
        PlayEnvironment.SetActive(false);

        HeadRaycast.Instance.GetMainCameraView(0);
        // The black texture stops the previous panorama from showing when the view opens again.
        PlayEnvironment.GetComponent<Renderer>().material.mainTexture = Texture2D.blackTexture;

        if (PicturePlayView_Roaming.activeSelf)
        {
            if (m_AudioSource != null)
            {
                m_AudioSource.clip = null;
            }
            // These components are added anew by each RoamingPlay or NormalPlay, so removing them
            // here prevents a second copy on the next open.
            Destroy(PicturePlayView_Roaming.GetComponent<RoamingStart>());
            Destroy(PicturePlayView_Roaming.GetComponent<ICode.ICodeBehaviour>());
        }

        if (PicturePlayView_Normal.activeSelf)
        {
            Destroy(PicturePlayView_Normal.GetComponent<ImageStart>());
        }
        Resources.UnloadUnusedAssets();
    }

    public void AroundTextureSetting(Texture2D texture2D)
    {
        PlayEnvironment.GetComponent<Renderer>().material.mainTexture = texture2D;
    }

    public void AudioSetting(AudioClip audioClip)
    {
        // Zero-length clips are ignored. The first clip adds an AudioSource to the roaming object;
        // later clips stop the current source and reuse it.
        if (audioClip.length != 0)
        {
            if (m_AudioSource == null)
            {
                PicturePlayView_Roaming.AddComponent<AudioSource>();
            }
            else
            {
                m_AudioSource.Stop();
            }

            if (FindObjectOfType<AudioListener>() == null)
            {
                PicturePlayView_Roaming.AddComponent<AudioListener>();
            }

            m_AudioSource = PicturePlayView_Roaming.GetComponent<AudioSource>();
            m_AudioSource.clip = audioClip;
            m_AudioSource.Play();
        }
        else
        {
            return;
        }
    }

    public void NormalPlay(string path, float view)
    {
        Init();
        // Init runs first so that PlayEnvironment exists, and ImageStart.Init runs before
        // AddTexture so that the loading indicator exists. The view value is passed on as the
        // starting camera view.
        ImageStart imageStart = PicturePlayView_Normal.AddComponent<ImageStart>();
        imageStart.Init();
        imageStart.AddTexture(path);
        

        HeadRaycast.Instance.GetMainCameraView(view);
    }

    public void RoamingPlay(string downloadUrl, string rootPath)
    {
        Init();
        // AddComponent runs Awake at once but Start only later, so the fields set here are in
        // place before RoamingStart's Start.
        RoamingStart roamingStart = PicturePlayView_Roaming.AddComponent<RoamingStart>();
        roamingStart.download_url = downloadUrl;
        roamingStart.RootPath = rootPath;
    }

    public IEnumerator LoadAssetsSetting(string path, AssetType type)
    {
        WWW www = new WWW(path);
        yield return www;
        // After the yield the request has finished, so isDone holds even on failure. When an error
        // is set, the block below runs after this one, and for a panorama its black texture
        // replaces whatever was set here.
        if (www.isDone)
        {
            if (type == AssetType.TypeHotSpotTexture)
            {
            }

            if (type == AssetType.TypeAroundTexture)
            {
                AroundTextureSetting(www.texture);
            }

            if (type == AssetType.TypeAudio)
            {
                AudioSetting(www.audioClip);
            }
        }

        if (!string.IsNullOrEmpty(www.error))
        {
            if (type == AssetType.TypeAroundTexture)
            {
                AroundTextureSetting(Texture2D.blackTexture);
            }
            Debug.LogError("LoadAssetsSetting.Error:" + www.error);
        }
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
        www.Dispose();
    }

    public override void ViewBind()
    {
        base.ViewBind();
        // Registers PicturePlayViewAction by its type name, which links this view to the
        // notifications that action handles.
        RegisterAction(typeof(PicturePlayViewAction).Name);
    }
}
