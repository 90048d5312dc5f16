/*
 * Runs a roaming tour. Start requests a prefab named after download_url's last path segment
 * without ".zip". On load, its RoamingDB becomes the scene source, its state machine is attached
 * here disabled, and Init caches the environment renderer before loading scene 1. Each scene load
 * clears the hotspots, fades, loads the audio and the panorama texture from RootPath folders, and
 * spawns a hotspot per entry with its target scene id.
 */
using UnityEngine;
using System.Collections;
using Horizon.Resource;
using ICode;

/// <summary>
/// Root Path means the loading same space
/// for Example if you have a json text
/// you can search "rootpath" to find it
/// The "rootpath" is A and then set up this A
/// </summary>
public class RoamingStart : MonoBehaviour
{


    #region Attribute

    public string RootPath = string.Empty;

    private string ImgUrl;
    private string AudioUrl;

    private Renderer m_AroundRenderer;

    public static RoamingStart Instance;
    /// <summary>
    /// Set before Start; GetTagbundle overwrites it with the bare bundle name.
    /// </summary>
    public string download_url;
    private RoamingDB _RoamingDbEntity;


    [SerializeField]
    private GameObject m_HotSpot;
    [SerializeField]
    private GameObject HotSpotShowText;

    #endregion


    #region Method

    private Horizon.Resource.ResMgr _resMgr {
        get{
            return App.ResMgr;
        }
    }

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
       _resMgr.GetAssetAsync(GetTagbundle() + ".prefab", new AssetLoadListener(this, "OnAssetLoaded"));
        // The show-text object is an instantiated copy, while m_HotSpot is PicturePlayView's own
        // template, which later loads clone.
        HotSpotShowText = Instantiate(PicturePlayView.Instance.HotSpotShowText);
        HotSpotShowText.SetActive(true);
        m_HotSpot = PicturePlayView.Instance.m_HotSpot;
        
    }

    private void OnAssetLoaded(string name, AssetRef assetRef, int error) {
        // On failure only a log line is written; _RoamingDbEntity stays null and no scene loads.
        if (assetRef != null && assetRef.Asset != null) {
            var prefab = assetRef.Asset as GameObject;
            _RoamingDbEntity = prefab.GetComponent<RoamingDB>();
            StateMachine fsm = FsmUtility.AddBehaviour(gameObject, _RoamingDbEntity.m_StateMachine);
            fsm.enableOnStart = false;
            Init();
            return;
        }
        Debug.Log("Asset Is Null");
    }

    //初始化环境贴图和热点图
    void Init()
    {
        // Must come before any fade, because fades write this renderer's material; scene 1 itself
        // loads without fades.
        m_AroundRenderer = PicturePlayView.Instance.PlayEnvironment.GetComponent<Renderer>();
        Loading(1);
    }

    private string GetTagbundle() {
        // Example: "a/b/tour.zip" gives "tour", which is also written back to download_url, so a
        // second call returns the same name.
        string[] splitKeyStrs = download_url.Split('/');
        download_url = splitKeyStrs[splitKeyStrs.Length - 1];
        return download_url = download_url.Replace(".zip", string.Empty);
    }



    public void Loading(int id)
    {
        StartCoroutine(LoadBySceneId(id));
    }

    //找到场景ID，随11后面的数字得到，所以在收到Start传来id后
    //跳转到XML文件里面的SceneEntity的id里
    //找到节点为
    // ImageUrl,   HotSpot[Array], image, Title.
    //将HotSpot的值赋予Position和Rotation，以及id（HotSpot的id0,1,2等暂时来判定这是哪个热点）
    public IEnumerator LoadBySceneId(int _id)
    {
        // An unknown id leaves the current scene as it is.
        bftourScene m_Scene = _RoamingDbEntity.GetSence(_id);
        if (m_Scene == null)
        {
            Debug.LogError("RoamingStart: no scene " + _id);
            yield break;
        }

        m_HotSpot.GetComponent<HotSpotSetting>().DistoryHotSpot();

        //Get Current Sence
        ImgUrl = "file://" + RootPath + "/panos";
        AudioUrl = "file://" + RootPath + "/audios";

        Vector3 view = m_Scene.view;

        // Scene 1 skips both fades; other ids wait for a 0.5-second fade to black before the
        // texture changes.
        if (_id != 1)
        {
            yield return StartCoroutine(GradientEffect_WhitetoBlack(.5f, true));
        }

        HeadRaycast.Instance.GetMainCameraView(view.y);


        AudioUrl = "file://" + RootPath + "/audios/" + m_Scene.mediaUrl;
        // Audio loading is started but not awaited, so it runs alongside the texture load.
        StartCoroutine(PicturePlayView.Instance.LoadAssetsSetting(AudioUrl, PicturePlayView.AssetType.TypeAudio));


        // If both urls are non-empty, the sphere url wins; if both are empty, ImgUrl stays the
        // bare panos folder url.
        if (m_Scene.image.cube.url != string.Empty)
        {
            ImgUrl = "file://" + RootPath + "/panos/" + m_Scene.image.cube.url;
        }
        if (m_Scene.image.sphere.url != string.Empty)
        {
            ImgUrl = "file://" + RootPath + "/panos/" + m_Scene.image.sphere.url;
        }
        yield return StartCoroutine(PicturePlayView.Instance.LoadAssetsSetting(ImgUrl, PicturePlayView.AssetType.TypeAroundTexture));
        if (_id != 1)
        {
            // The 1-second fade back to white is not awaited, so hotspots spawn while it runs.
            StartCoroutine(GradientEffect_WhitetoBlack(1, false));
        }

        bftourSceneHotspot[] HotSpots = m_Scene.hotspot;
        for (int i = 0; i < HotSpots.Length; i++)
        {
            Vector3 m_position = new Vector3();
            Vector3 m_rotationEuler = new Vector3();

            int m_NextSenceId = 1;
            string m_ShowText = "";

            m_position = HotSpots[i].position;
            m_rotationEuler = HotSpots[i].rotation;
            m_NextSenceId = HotSpots[i].nextSceneId;
            m_ShowText = HotSpots[i].showText;

            GameObject go = Instantiate(m_HotSpot);
            go.SetActive(true);
            // Each hotspot is named by its array index ("0", "1", …) and keeps the scene id to
            // jump to and its label.
            go.GetComponent<HotSpotSetting>().InstantialToScene(m_position, m_rotationEuler, i.ToString());
            go.GetComponent<HotSpotSetting>().m_NextSenceId = m_NextSenceId;
            go.GetComponent<HotSpotSetting>().m_ShowText = m_ShowText;

        }

    }

    //开始调用场景切换特效
    public IEnumerator GradientEffect_WhitetoBlack(float GradientLerpTime = 1, bool GradientLerp = true)
    {
        // Progress rises by 0.01 / GradientLerpTime after each 0.01 s wait, so 0.5 gives 0.02 per
        // step and 50 steps; Color.Lerp clamps, so the last step lands exactly on the target
        // colour.
        float GradientTime = 0;
        float deltaTime = 0.01f;

        while (GradientTime < 1)
        {
            yield return new WaitForSeconds(deltaTime);
            GradientTime += (1 / GradientLerpTime) * deltaTime;
            if (GradientLerp)
            {
                m_AroundRenderer.material.color = Color.Lerp(Color.white, Color.black, GradientTime);
            }
            else
            {
                m_AroundRenderer.material.color = Color.Lerp(Color.black, Color.white, GradientTime);
            }
        }
    }

    /// <summary>
    /// Undoes Start: deletes the show-text copy made there and runs DistoryHotSpot on the hotspot
    /// template.
    /// </summary>
    public void OnDisable()
    {
        HotSpotShowText.GetComponent<SetHotSpotShowText>().DeleteItSelf();
        m_HotSpot.GetComponent<HotSpotSetting>().DistoryHotSpot();
    }

    #endregion
}
