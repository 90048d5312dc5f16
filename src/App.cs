using System.Collections;
using DorvaRo;
using Horizon.Resource;
using UnityEngine;

/// <summary>
/// The program. Create makes the one instance; Start builds the managers in the order they need
/// each other, puts the root layouts into the scene and opens the start pages; Main drives
/// Update and LateUpdate every frame.
/// </summary>
public class App
{
    /// <summary>
    /// Root layouts made at start, found later by name.
    /// </summary>
    public static readonly string[] ROOT_LAYOUTS = { "SceneObject", "HeadCtrl", "MainCanvas" };

    public static App Instance { get; private set; }
    public static bool Exit { get; set; }

    public static ServerMgr Server { get; private set; }
    public static ResMgr ResMgr { get; private set; }
    public static NotificationCenter Notifier { get; private set; }
    public static ProxyManager ProxyMgr { get; private set; }
    public static UIManager UIMgr { get; private set; }
    public static SkinManager SkinMgr { get; private set; }
    public static ClientDataManager DataMgr { get; private set; }
    public static GameQualityManager QualityMgr { get; private set; }
    public static ActorMgr ActorMgr { get; private set; }
    public static SceneMgr SceneMgr { get; private set; }

    public Main Main { get; set; }

    /// <summary>
    /// Text that Main shows on its log label when it has one.
    /// </summary>
    public string Logs { get; set; }

    public static void Create()
    {
        Instance = new App();
        Exit = false;
    }

    public void Start()
    {
        Logs = string.Empty;
        Server = new ServerMgr();
        ResMgr = new ResMgr();
        Notifier = new NotificationCenter();
        Notifier.Init();
        ProxyMgr = new ProxyManager();
        ActorMgr = new ActorMgr();
        SceneMgr = new SceneMgr();
        // The device's quality settings are chosen before anything is shown.
        DataMgr = new ClientDataManager();
        Main.StartCoroutine(DataMgr.Init());
        QualityMgr = GameQualityManager.Instance;
        QualityMgr.InitQualitySettings();

        foreach (string name in ROOT_LAYOUTS)
        {
            GameObject root = Object.Instantiate(Resources.Load<GameObject>(name));
            root.name = name;
            Object.DontDestroyOnLoad(root);
        }
        foreach (Camera camera in GameObject.Find("HeadCtrl").GetComponentsInChildren<Camera>(true))
        {
            QualityMgr.RegisterCullLayers(camera.gameObject, PQualityType.camera_cull_layers);
        }
        GameObject canvas = GameObject.Find("MainCanvas");
        UIMgr = new UIManager(canvas);
        SkinMgr = GameObject.Find("SceneObject").GetComponentInChildren<SkinManager>(true);
        // The card buttons of every page are wired by this view, so it is there before any page.
        UIMgr.ShowPersistentView("CommonPersistentView");

        // The device gets the callback proxy before anything asks it for state.
        AndroidCallback callback = AndroidCallback.Instance;

        Notifier.SendNotification("OpenBottomView", canvas.transform.Find("BottomView").gameObject);
        Notifier.SendNotification("OpenWeatherView");
        Notifier.SendNotification(GlobalUIVariables.RecevieVerticalVersionRedirectMsg);
    }

    public void Update()
    {
        ProxyMgr.Update();
    }

    public void LateUpdate()
    {
    }

    public void OnLevelWasLoaded()
    {
    }

    public void OnApplicationPause(bool isPause)
    {
        Debug.Log(isPause ? "app paused" : "app resumed");
    }

    public void StartCoroutine(IEnumerator routine)
    {
        Main.StartCoroutine(routine);
    }

    /// <summary>
    /// Drops the program's state when Main goes away.
    /// </summary>
    public static void Destroy()
    {
        if (Instance == null)
        {
            return;
        }
        if (ProxyMgr != null)
        {
            ProxyMgr.Clear();
        }
        AndroidCallback.Release();
        Instance = null;
    }

    public static void AppQuit()
    {
        PlayerPrefs.Save();
        Destroy();
    }
}
