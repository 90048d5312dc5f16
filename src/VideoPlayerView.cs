/*
 * Drives a VR video player screen: it binds the bottom control panel, left settings menu, right
 * episode list and pop-up tips to an OLVideoPlayerManager, and reacts to that manager's callbacks
 * for start, pause, continue, subtitles, prepare and end. OnCreateView registers the callbacks and
 * static event handlers, and OnOpen restores brightness and the saved theater. One of
 * StartPlayOLVideo, StartPlayLocalVideo or StartLive then begins playback. OnPlayStart rebuilds
 * the menus from the player's real state, and OnClose quits the player, saves the theater, unhooks
 * the events and restores system brightness. Update refreshes progress and loading speed every
 * half second, counts down the control panel's auto-hide, expires timed tips and feeds the head
 * view to 3D audio. Whether m_olData or m_localData is set decides between online and local
 * behaviour throughout.
 */
using DorvaRo;
using DG.Tweening;
using Horizon.XLua;
using Horizon;
using Services;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using MobileMovieLibrary.Actions;
using System.Linq;


/// <summary>
/// Player screen built on BaseView; its Unity lifecycle (Update, coroutines, isActiveAndEnabled)
/// drives polling and timed UI.
/// </summary>
public class VideoPlayerView : BaseView
{
    /// <summary>
    /// Every playback command and callback goes through this manager; OnCreateView assigns its
    /// callback delegates, so it must be set before the view is created.
    /// </summary>
    public OLVideoPlayerManager m_videoPlayMgr;
    public GameObject m_leftMenu;
    public GameObject m_bottomPanel;
    public GameObject m_rightList;
    public GameObject m_PopTips;
    /// <summary>
    /// Indexed by (int)VideoTipsType in ShowTips, so the list needs an entry at each tip value
    /// below 13 that is shown; entry 0 also holds the loading-speed label read by InitPopTips.
    /// </summary>
    public List<GameObject> m_Tips;
    public List<Transform> m_localMenus;

    public GroupMenuPanel m_setGroup;
    public VolumePopView m_volumePanel;
    public AdManager m_adMgr;

    /// <summary>
    /// PlayerPrefs key holding the last theater as an int; OnOpen treats a missing key or a stored
    /// 0 as BigScreen.
    /// </summary>
    private const string TheaterTypeKey = "VideoPlayerTheater";
    private BFProgressBar m_progressBar;
    private Text m_titleText;
    private Text m_curTimeText;
    private Text m_totalTimeText;
    private Text m_subtitleText;
    private Text m_loadingText;

    private GameObject m_controlPanel;
    private GameObject m_curTips;


    private bool m_localVideo = false;
    private bool m_autoHidControl = false;
    /// <summary>
    /// Seconds left before the control panel auto-hides; only counted while m_autoHidControl is
    /// true.
    /// </summary>
    private float m_autoHidTime = 0.0f;
    /// <summary>
    /// Period in seconds between progress and loading refreshes in Update.
    /// </summary>
    private float m_interval = 0.5f;

    /// <summary>
    /// When true, OnSubtitleText drops incoming subtitle lines; set by choosing subtitle index 0
    /// and cleared by OnInitSubtitle or by choosing a real subtitle.
    /// </summary>
    private bool m_disableSubtitle = false;

    /// <summary>
    /// Countdown to the next throttled refresh; starting at 0 makes the first Update refresh at
    /// once.
    /// </summary>
    float m_tTime = 0.0f;


    /// <summary>
    /// Online video data; when non-null, replay, title and quality menus take the online path.
    /// ClosePlayer nulls it.
    /// </summary>
    public DetailMoviePageVO m_olData;
    /// <summary>
    /// Local video data, used when m_olData is null; ClosePlayer nulls it, which also cancels a
    /// pending delayed local start.
    /// </summary>
    public LocalData m_localData;

    /// <summary>
    /// Extra play settings handed to the player through SetExtraData and updated by the 3D-type
    /// menu; OnClose clears it.
    /// </summary>
    public VideoViewparam m_param;
    /// <summary>
    /// Source played only by TestPlay through DelayPlay.
    /// </summary>
    private string tUrl = "qstp://qkvp/pGp/bmxleqg/qey:XDXZ.s?jp=GGJ&jd=CT0CEQACAWXBE1WEGEGC0WJDFCWEQDGQTWXF1CEW&vd=DCBBBFMTQCW0DWG1DD1FBETDJXQFW1ZDC0Q1QQQW&lh=MFWCXECE&fz=JGGBTT&pi=DT&pr=DCAXWX&pps=A&ppk=A&pyp=MFWCXEBX&blzd=WQTM&pah=GBE1TX1DGFMFMAE1TJDCMCWAJBCA0MZM&ped=pov";

    private BFButton m_replayBtn;
    public GameObject m_replayPanel;

    private bool m_remoteControl;
    private bool m_lockView;
    private VideoBrightness m_brightness;
    private VideoQuality m_curQuality;
    private VideoScreenSize m_curScreenSize;
    private VideoSubtitleType m_subtitleType;
    /// <summary>
    /// Decoder type read back from the player in OnPlayStart so InitDecodeMenu highlights the one
    /// actually in use.
    /// </summary>
    private AlvoMex.BraneTroType m_decodeType;
    private Video3DType m_3dType;
    /// <summary>
    /// Skin index captured in OnOpen and sent again in OnClose so the skin chosen before the player
    /// opened comes back.
    /// </summary>
    private int CurSkinIndex;
    /// <summary>
    /// Canvas z at startup; updateZoomValue divides it to move the canvas, and a factor of 1
    /// restores it.
    /// </summary>
    private float _cameraZ;
    private GameObject _mainCanvas;

    #region over write
    /// <summary>
    /// Resolves the widgets and wires every player callback once. The static SavePower and Network
    /// handlers added here are removed in OnClose.
    /// </summary>
    public override void OnCreateView()
    {
        base.OnCreateView();
        m_progressBar = GetChildWight<BFProgressBar>("progressSlider", m_bottomPanel);
        m_titleText = GetChildWight<Text>("nameText", m_bottomPanel);
        m_curTimeText = GetChildWight<Text>("timeText", m_bottomPanel);
        m_totalTimeText = GetChildWight<Text>("totalTimeText", m_bottomPanel);
        m_subtitleText = GetChildWight<Text>("subTitleText");

        m_replayBtn = GetChildWight<BFButton>("bgBtn", m_replayPanel);
        // The replay button restarts the current video; its panel stays hidden until OnPlayEnd
        // shows it.
        m_replayBtn.onClick = OnReplayClick;
        m_replayPanel.SetActive(false);

        // Seeks from the progress bar arrive as a 0..1 fraction and are converted to a position in
        // OnProgressHit.
        m_progressBar.ChangeProgress = OnProgressHit;

        // Flat-screen model type as the default until a 3D selection changes the screen mode.
        m_videoPlayMgr.mModelType = VideoModelType.Mode_Rect;
        m_videoPlayMgr.ShowTipsCallback = PlayTipsCallback;
        m_videoPlayMgr.VideoStartCallback = OnPlayStart;
        m_videoPlayMgr.ContinueCallback = OnContinue;
        m_videoPlayMgr.PauseCallback = OnPause;
        m_videoPlayMgr.SubtitleInitCallback = OnInitSubtitle;
        m_videoPlayMgr.SubtitleTextCallback = OnSubtitleText;
        m_videoPlayMgr.VideoEndCallback = OnPlayEnd;
        m_videoPlayMgr.PreparedCallback = OnPlayPrepared;
        m_videoPlayMgr.ChangeQualityCallback = ChangeQualityCallback;
        m_videoPlayMgr.VideoInfoCallback = OnPlayerInfo;

        GALVETIXInputManager.SavePowerCallback += OnSavePower;
        AndroidCallback.Instance.NetworkCallback += OnNetworkChange;
        Loom.Initialize(); // setup Loom object in the scene at first
        _mainCanvas = GameObject.Find("MainCanvas");
        // Cached once so every zoom is computed from the original depth, not from an already
        // zoomed one.
        _cameraZ = SettingController.canvasInitPos.z;
    }

    /// <summary>
    /// Runs the base setup first, then builds every menu and the tip area through InitUI.
    /// </summary>
    public override void Init(bool isAnimShow = true, bool isShowBlock = true, string actionName = null)
    {
        base.Init(isAnimShow, isShowBlock, actionName);
        InitUI();
    }

    public override void ViewBind()
    {
        base.ViewBind();
        // Registers the action under the VideoPlayerAction type's name.
        RegisterAction(typeof(VideoPlayerAction).Name);
    }

    /// <summary>
    /// Tear-down order: m_param is dropped and the player quit first, then the mask, view lock and
    /// theater key are reset. After that the skin from OnOpen is restored, the event handlers are
    /// unhooked, system brightness is restored and the canvas zoom returns to 1.
    /// </summary>
    public override void OnClose()
    {
        base.OnClose();
        m_param = null;
        ClosePlayer();
        OnScreenMask(false);
        SetViewLock(false);
        // Stored as an int so OnOpen can cast it back to SkinManager.SkinType.
        PlayerPrefs.SetInt(TheaterTypeKey, (int)m_curTheater);
        PlayerPrefs.Save();
        // Sends the skin index captured in OnOpen, undoing the theater skins OnSceneChange sent
        // while playing.
        App.Notifier.SendNotification("SkinPeeler", CurSkinIndex);

        GALVETIXInputManager.SavePowerCallback -= OnSavePower;
        AndroidCallback.Instance.NetworkCallback -= OnNetworkChange;

        ResetBright(false);

        App.Notifier.SendNotification("InputJoystickConnect");
        updateZoomValue(1.0f);
    }

    /// <summary>
    /// Ignored while the view is inactive. Entering power save pauses playback; leaving it shows
    /// the control panel with the 3-second auto-hide.
    /// </summary>
    public void OnSavePower(bool onSave) {
        if(! isActiveAndEnabled) {
            return;
        }

        if(onSave) {
            if(m_videoPlayMgr != null) {
                m_videoPlayMgr.Pause();
            }
        } else {
            ShowControlPanel(true);
        }

    }

    /// <summary>
    /// Completion callback of the fade-out started in OnBackClick: the view is closed only after
    /// the screen is dark, then the fade-in reveals the previous view.
    /// </summary>
    private void FadeOutFinish()
    {
        App.UIMgr.CloseView();
        CameraFadeInOut.Instance.FadeIn(null);
    }

    /// <summary>
    /// Divides the initial canvas z by the factor: with _cameraZ 6 and val 1.2, z becomes 5. A val
    /// of 1 puts the canvas back where it started.
    /// </summary>
    private void updateZoomValue(float val)
    {
        float z = _cameraZ / val;
        if (null != _mainCanvas)
        {

            Vector3 p = _mainCanvas.transform.position;
            p.z = z;
            _mainCanvas.transform.position = p;
        }
    }

    /// <summary>
    /// Brightness is applied, then the saved theater is restored, with 0 or a missing key meaning
    /// BigScreen. OnSceneChange then sets view lock, menus and ads for it, and a zoom of 1.2 is
    /// applied when IsAlrolia5Glasses is true.
    /// </summary>
    public override void OnOpen()
    {
        base.OnOpen();
        m_replayPanel.SetActive(false);

        // Also records the current system brightness in SystemBright, which OnClose restores.
        ResetBright(true);
            
        CurSkinIndex = PlayerData.CurrentSkinIndex;
        int type = PlayerPrefs.GetInt(TheaterTypeKey, 0);
        if (type == 0)
        {
            m_curTheater = SkinManager.SkinType.BigScreen;
        }
        else
        {
            m_curTheater = (SkinManager.SkinType)type;
        }

        OnSceneChange(m_curTheater);

        if (BFMJVRHeadManager.Instance.IsAlrolia5Glasses())
        {
            updateZoomValue(1.2f);
        }
        
    }

    /// <summary>
    /// Shared stop path for back and close: it clears the episode menu, quits the player with false
    /// (OnPlayEnd passes true) and drops both data sources, so replay and title have nothing left
    /// to use.
    /// </summary>
    private void ClosePlayer()
    {
        m_setGroup.Clear();
        m_videoPlayMgr.Quit(false);
        m_olData = null;
        m_localData = null;
    }

    /// <summary>
    /// Progress and loading text refresh every m_interval: at about 60 fps, roughly every 30
    /// frames. Tips and 3D audio update every frame.
    /// </summary>
    private void Update()
    {
        m_tTime -= Time.deltaTime;
        if (m_tTime <= 0)
        {
            m_tTime = m_interval;
            UpdateProgress();
            UpdateLoading();
        }

        // Armed by ShowControlPanel(true); once 3 seconds pass the flag is cleared before
        // HidControlPanel, which still keeps the panel while paused.
        if (m_autoHidControl)
        {
            m_autoHidTime -= Time.deltaTime;
            if (m_autoHidTime < 0)
            {
                m_autoHidControl = false;
                HidControlPanel();
            }
        }

        UpdateTips();
        Update3DAudio();
    }

    /// <summary>
    /// Allocates a 16-float buffer each frame, lets the SDK fill it with the latest head view and
    /// passes it to the manager for positional audio.
    /// </summary>
    void Update3DAudio()
    {
        float[] headview = new float[16];
        AlroliaSDK.Unity_getLastHeadView(headview);
        m_videoPlayMgr.setHeadPosition3DAudio(headview);
    }


    /// <summary>
    /// Calls to this method are compiled out outside the Unity editor; Q, W and E simulate losing
    /// the network, Wi-Fi and a mobile connection.
    /// </summary>
    [System.Diagnostics.Conditional("UNITY_EDITOR")]
    private void UpdateEditorTest()
    {
        if (Input.GetKeyDown(KeyCode.Q))
        {
            OnNetworkChange(NetworkType.None);
        }

        if (Input.GetKeyDown(KeyCode.W))
        {
            OnNetworkChange(NetworkType.Wifi);
        }
        if (Input.GetKeyDown(KeyCode.E))
        {
            OnNetworkChange(NetworkType.ForthG);
        }
    }

    #endregion

    #region init

    /// <summary>
    /// Device brightness captured when the player opens and put back on close.
    /// </summary>
    private int SystemBright;
    private BFButton m_screenMask;
    /// <summary>
    /// Applies a 0..255 device brightness and stores it as a percentage with integer division: 128
    /// becomes 12800 / 255 = 50.
    /// </summary>
    private void SetPlayerBright(int bright)
    {
        PublicService.SetBrightnessUser(bright);
        bright = (bright * 100) / 255;
        UnityEngine.PlayerPrefs.SetInt(BrightnessKey, bright); 
    }

    /// <summary>
    /// With true, it saves the system brightness and applies the stored player percentage scaled
    /// back to 0..255 (50 gives 12750 / 100 = 127), or keeps the system value when none is stored.
    /// It then maps the result to a menu level. With false, it restores the saved system value.
    /// </summary>
    private void ResetBright(bool player)
    {
        if (player)
        {
            SystemBright = PublicService.GetBrightnessUser();
            int brightness;
            if (PlayerPrefs.HasKey(BrightnessKey))
            {
                brightness = PlayerPrefs.GetInt(BrightnessKey);
                brightness = (brightness * 255) / 100;
            }
            else
            {
                brightness = SystemBright;
            }

            PublicService.SetBrightnessUser(brightness);
            m_brightness = VideoDataUtils.GetBrightType(brightness);
        }
        else
        {
            PublicService.SetBrightnessUser(SystemBright);
        }
    }
    private const string BrightnessKey = "brightness";

    /// <summary>
    /// PlayerPrefs flag set the first time BigScreen is entered, so the lock guide shows only once.
    /// </summary>
    private const string LockGuideKey = "PlayerLockGuide";
    private GameObject m_lockGuide;
    /// <summary>
    /// Shows the lock guide under the bottom panel for 3 seconds and then hides it.
    /// </summary>
    IEnumerator StartLockGuide()
    {
        m_lockGuide = GetChild("LockGuide", m_bottomPanel);
        m_lockGuide.SetActive(true);
        yield return new WaitForSeconds(3);
        m_lockGuide.SetActive(false);
    }

    /// <summary>
    /// Builds the left menu, the non-live bottom panel and the tip area. Focus on the screen mask
    /// hides the centre cross through OnScreenMask.
    /// </summary>
    private void InitUI()
    {

        InitLeftMenu();
        InitBottom(false);
        InitPopTips();
        m_screenMask = GetChildWight<BFButton>("screenMask");
        if(m_screenMask != null) {
            m_screenMask.ShowWaiting = false;
            m_screenMask.getFocus = ()=> {
                m_screenMask.ShowWaiting = false;
                OnScreenMask(true);
            };
            m_screenMask.lostFocus = ()=> {
               m_screenMask.ShowWaiting = false;
                OnScreenMask(false);
            };
        }
    }

    /// <summary>
    /// True while the live panel is in use; UpdateProgress then leaves the progress bar alone.
    /// </summary>
    private bool m_curLiveMode;
    /// <summary>
    /// Makes the live or the common panel the control panel and hides the other. It then wires the
    /// back button and builds the theater menu inside the chosen panel, so it must run before
    /// InitThreaterMenu's lookups.
    /// </summary>
    private void InitBottom(bool live)
    {
        m_curLiveMode = live;
        if (m_curLiveMode)
        {
            m_controlPanel = GetChild("livePanel", m_bottomPanel);
            m_controlPanel.SetActive(true);
            InitLiveBottom(m_controlPanel);
            GameObject other = GetChild("commonPanel", m_bottomPanel);
            other.SetActive(false);
        }
        else
        {
            m_controlPanel = GetChild("commonPanel", m_bottomPanel);
            m_controlPanel.SetActive(true);
            InitVideoBottom(m_controlPanel);
            GameObject other = GetChild("livePanel", m_bottomPanel);
            other.SetActive(false);
        }

        BFButton backBtn = GetChildWight<BFButton>("BackButton", m_bottomPanel);
        backBtn.onClick = OnBackClick;

        InitThreaterMenu();

    }

    /// <summary>
    /// Focus on the panel pins it without auto-hide, and losing focus restarts the 3-second
    /// countdown. The time label now points at the live panel's text, and the lock button starts in
    /// the unlocked look.
    /// </summary>
    private void InitLiveBottom(GameObject panelObj)
    {
        BFButton bottomBtn = panelObj.GetComponent<BFButton>();
        bottomBtn.getFocus = () => {
            ShowControlPanel(false);
        };
        bottomBtn.lostFocus = () =>
        {
            ShowControlPanel(true);
        };

        SetBtnClickMethod("RefreshBtn", panelObj, OnRefreshBtn);

        m_curTimeText = GetChildWight<Text>("timeText", panelObj);
        m_curTimeText.text = "00:00";
        m_subtitleText.text = string.Empty;

        bool hideTips = false;

        GameObject lockIcon = GetChild("lockBtn/lockIcon", panelObj);
        lockIcon.SetActive(hideTips);
        lockIcon = GetChild("lockBtn/unLockIcon", panelObj);
        lockIcon.SetActive(!hideTips);
    }

    /// <summary>
    /// Resets the readouts to zero, shows the play icon and highlights the brightness level. The
    /// quality button stays hidden until online data exists; UpdateQualityMenu shows it later.
    /// </summary>
    private void InitVideoBottom(GameObject panelObj)
    {
        BFButton bottomBtn = panelObj.GetComponent<BFButton>();
        bottomBtn.getFocus = () => {
            ShowControlPanel(false);
        };
        bottomBtn.lostFocus = () =>
        {
            ShowControlPanel(true);
        };

        SetBtnClickMethod("PlayBtn", panelObj, OnPlayBtn);

        // Re-fetched from the bottom panel, replacing any live-panel label InitLiveBottom set.
        m_curTimeText = GetChildWight<Text>("timeText", m_bottomPanel);
        m_progressBar.SetValue(0);
        m_titleText.text = string.Empty;
        m_curTimeText.text = "00:00";
        m_totalTimeText.text = "/00:00";
        m_subtitleText.text = string.Empty;

        //初始化当前活跃状态
        GameObject icon = GetChild("PlayBtn/playIcon", panelObj);
        icon.SetActive(true);
        icon = GetChild("PlayBtn/pauseIcon", panelObj);
        icon.SetActive(false);

        GameObject brightMenu = GetChild("BrightBtn", panelObj);
        // Nodes 1 to 3 map directly to VideoBrightness values 1 to 3.
        for (int i = 1; i < 4; i++)
        {
            BFButton bBtn = GetChildWight<BFButton>("node" + i, brightMenu);
            // Copied per iteration so each click lambda keeps its own level instead of the loop
            // variable's final value.
            VideoBrightness curType = (VideoBrightness)i;
            if (curType == m_brightness)
            {
                bBtn.SetSelectable();
            }
            else
            {
                bBtn.SetNormal();
            }

            bBtn.ClickAgain = false;
            bBtn.onClick = () => {
                OnBrightness(curType);
            };
        }

        GameObject qualityPanel = GetChild("QualityBtn", panelObj);
        if (m_olData == null)
        {
            qualityPanel.SetActive(false);
        }
        else
        {
            qualityPanel.SetActive(true);
        }
    }

    /// <summary>
    /// The left settings menu appears only for local videos and never in the BigScreen theater.
    /// </summary>
    private void SelectMenu(bool olVideo)
    {
        m_localVideo = !olVideo;
        m_leftMenu.SetActive(m_localVideo && !(m_curTheater == SkinManager.SkinType.BigScreen));
    }

    /// <summary>
    /// Builds the local-video settings: screen size nodes 1-3, a 3-entry subtitle menu with size 2
    /// (38 pt) applied and highlighted to match, and the decode and 3D menus. It also adds rotate
    /// nodes and the 360 switch.
    /// </summary>
    private void InitLeftMenu()
    {
        GameObject qualityMenu = GetChild("MenuQuality", m_leftMenu);

        GameObject sizeMenu = GetChild("MenuSize", m_leftMenu);
        for (int i = 1; i < 4; i++)
        {
            BFButton lBtn = GetChildWight<BFButton>("node" + i, sizeMenu);
            VideoScreenSize curType = (VideoScreenSize)i;

            if (curType == m_curScreenSize)
            {
                lBtn.SetSelectable();
            }
            else
            {
                lBtn.SetNormal();
            }
            lBtn.ClickAgain = false;
            lBtn.onClick = () => { OnScreneSize(curType); };
        }

        InitSubtitleMenu(3);
        OnSubtitleSize(2);


        GameObject subtiltleSize = GetChild("MenuSubtitleSize", m_leftMenu);
        for (int i = 1; i < 4; i++)
        {
            BFButton lBtn = GetChildWight<BFButton>("node" + i, subtiltleSize);
            int curType = i;

            if (curType == 2)
            {
                lBtn.SetSelectable();
            }
            else
            {
                lBtn.SetNormal();
            }
            lBtn.ClickAgain = false;
            lBtn.onClick = () => { OnSubtitleSize(curType); };
        }

        InitDecodeMenu();

        InitScreenMenu();

        GameObject rorationMenu = GetChild("MenuRotate", m_leftMenu);
        for (int i = 0; i < 2; i++)
        {
            BFButton lBtn = GetChildWight<BFButton>("node" + i, rorationMenu);
            // Node 0 rotates by +90 and node 1 by -90; ClickAgain is true so the same node can be
            // pressed repeatedly.
            bool upTour = (i == 0);
            lBtn.SetNormal();
            lBtn.ClickAgain = true;
            lBtn.onClick = () => { OnScreenTurn(upTour); };
        }

        GameObject goto360 = GetChild("MenuTo360Player", m_leftMenu);
        for (int i = 0; i < 2; i++)
        {
            // Node 0 opens the panorama player; node 1 is only marked selected and gets no click
            // handler.
            BFButton lBtn = GetChildWight<BFButton>("node" + i, goto360);
            if (i == 0)
            {
                lBtn.SetNormal();
                lBtn.onClick = Goto360Player;
            }
            else
            {
                lBtn.SetSelectable();
            }
        }
    }

    /// <summary>
    /// Copies the current 3D type into m_param together with a model type, then builds nodes 0-2,
    /// which are cast straight to Video3DType values 0-2.
    /// </summary>
    private void InitScreenMenu()
    {
        GameObject screenMenu = GetChild("Menu3DType", m_leftMenu);
        if (m_param != null)
        {
            if (m_3dType == Video3DType.Video2D)
            {
                m_param.mVideo3DType = Video3DType.Video2D;
                m_param._videoModelType = VideoModelType.Mode_Sphere360;
            }
            else if (m_3dType == Video3DType.VideoLR3D)
            {
                m_param.mVideo3DType = Video3DType.VideoLR3D;
                m_param._videoModelType = VideoModelType.Mode_Sphere180;
            }
            else
            {
                m_param.mVideo3DType = Video3DType.VideoUD3D;
                m_param._videoModelType = VideoModelType.Mode_Sphere360;

            }
        }

        for (int i = 0; i < 3; i++)
        {
            BFButton lBtn = GetChildWight<BFButton>("node" + i, screenMenu);
            Video3DType curType = (Video3DType)i;

            if (curType == m_3dType)
            {
                lBtn.SetSelectable();
            }
            else
            {
                lBtn.SetNormal();
            }
            lBtn.ClickAgain = false;
            // A click switches the player's screen mode, stores the matching type and model in
            // m_param (2D Rect, LR3D Sphere180, otherwise UD3D Sphere360), then saves play history
            // with ignoreTime so the new mode is recorded.
            lBtn.onClick = () => {
                On3DType(curType);
                if(m_param!=null)
                {                    
                    if (curType == Video3DType.Video2D)
                    {
                        m_param.mVideo3DType = Video3DType.Video2D;
                        m_param._videoModelType = VideoModelType.Mode_Rect;
                    }
                    else if (curType == Video3DType.VideoLR3D)
                    {
                        m_param.mVideo3DType = Video3DType.VideoLR3D;
                        m_param._videoModelType = VideoModelType.Mode_Sphere180;
                    }
                    else
                    {
                        m_param.mVideo3DType = Video3DType.VideoUD3D;
                        m_param._videoModelType = VideoModelType.Mode_Sphere360;
                    }
                }
                m_videoPlayMgr.SavePlayHistory(isEnd : false, ignoreTime : true);
            };
        }
    }

    /// <summary>
    /// Nodes run from 1 to TotalNum - 1, so skin value 0 never gets a button. The menu title copies
    /// the label of the selected or clicked node.
    /// </summary>
    private void InitThreaterMenu()
    {
        VideoPlayerMenu curMenu = GetChildWight<VideoPlayerMenu>("SceneBtn", m_controlPanel);

        int titleSize = (int)SkinManager.SkinType.TotalNum;
        for (int i = 1; i < titleSize; i++)
        {
            MenuSubItem curButton = GetChildWight<MenuSubItem>("node" + i, curMenu.gameObject);
            SkinManager.SkinType curType = (SkinManager.SkinType)i;

            if (curType == m_curTheater)
            {
                curButton.SetSelectable();
                curMenu.m_title.text = curButton.m_titleText.text;
            }
            else
            {
                curButton.SetNormal();
            }

            curButton.ClickAgain = false;
            curButton.onClick = () =>
            {
                OnSceneChange(curType);
                curMenu.m_title.text = curButton.m_titleText.text;
            };
        }
    }

    /// <summary>
    /// Nodes 1-3 cast to decoder types; clicking one asks the player to switch decoders, and
    /// OnPlayStart rebuilds this menu from the result.
    /// </summary>
    private void InitDecodeMenu()
    {
        GameObject decodeMenu = GetChild("MenuDecode", m_leftMenu);
        for (int i = 1; i < 4; i++)
        {
            BFButton lBtn = GetChildWight<BFButton>("node" + i, decodeMenu);
            AlvoMex.BraneTroType curType = (AlvoMex.BraneTroType)i;

            if (curType == m_decodeType)
            {
                lBtn.SetSelectable();

            }
            else
            {
                lBtn.SetNormal();
            }
            lBtn.ClickAgain = false;
            lBtn.onClick = () =>
            {
                OnDecodeType(curType);
            };
        }
    }

    /// <summary>
    /// Waits half a second so the player can report stream details, then selects an audio stream. A
    /// current index of -1 falls back to the first parsed stream's index. It then syncs the menu
    /// children to the stream count.
    /// </summary>
    IEnumerator InitAudioStream()
    {
        //等待信息读取成功
        yield return new WaitForSeconds(0.5f);
        string detailInfo = m_videoPlayMgr.GetVideoDetialInfo();
        VideoDataUtils.AudioSteamInfo[] streamList = VideoDataUtils.ParseVideoSteamInfo(detailInfo);
        // streamCount stays 0 when parsing yields null or an empty array. In that case every
        // existing menu item is removed below.
        int streamCount = 0;
        if(streamList !=null)
        {
            if (streamList.Length > 0)
            {
                streamCount = streamList.Length;
                int curIndex = m_videoPlayMgr.AudioSteamIndex;
                if (curIndex == -1)
                {
                    curIndex = streamList[0].index;
                }

                m_videoPlayMgr.SetAudioStream(curIndex);
            }
        }

        VideoPlayerMenu curMenu = GetChildWight<VideoPlayerMenu>("MenuAudio", m_leftMenu);
        GameObject template = GetChild("nodeTemplate", curMenu.gameObject);
        RectTransform titleList = GetChild("subList", curMenu.gameObject).GetComponent<RectTransform>();
        //先创建
        //检测数量
        for (int i = 0; i < streamCount; i++)
        {
            VideoDataUtils.AudioSteamInfo steam = streamList[i];
            MenuSubItem curButton = null;
            // No child exists yet at index i, so one is cloned from the template and registered
            // with the menu.
            if (titleList.childCount <= i)
            {
                curButton = GameObject.Instantiate(template).GetComponent<MenuSubItem>();
                RectTransform cTrans = curButton.GetComponent<RectTransform>();
                cTrans.SetParent(titleList, false);
                curButton.parentPanel = curMenu;
                curMenu.items.Add(curButton);
                curMenu.AddSubItem(curButton);
            }
            else
            {
                curButton = titleList.GetChild(i).GetComponent<MenuSubItem>();
            }
            curButton.gameObject.SetActive(true);
            Text menuTitle = GetChildWight<Text>("text", curButton.gameObject);
            menuTitle.text = steam.handler_name;

            int steamIndex = steam.index;
            if (steamIndex == m_videoPlayMgr.AudioSteamIndex)
            {
                curButton.SetSelectable();
            }
            else
            {
                curButton.SetNormal();
            }
            // The stream index rides on actionData and is unboxed in OnAudioSteamIndex.
            curButton.actionData = steamIndex;
            curButton.onClickCallBack = OnAudioSteamIndex;
        }

        // Removes surplus children from index streamCount: 3 children and 1 stream destroy
        // children 1 and 2. DestroyImmediate is needed because deferred Destroy would leave
        // childCount unchanged and the loop would never end.
        while (titleList.childCount > streamCount)
        {
            GameObject discard = titleList.GetChild(streamCount).gameObject;
            BFButton discardButton = discard.GetComponent<BFButton>();
            curMenu.items.Remove(discardButton);
            GameObject.DestroyImmediate(discard);
        }
    }

    /// <summary>
    /// Reuses or clones menu entries for size items: entry 0 is the "no subtitle" choice and the
    /// rest are numbered, so size 3 gives none, 1 and 2. It highlights the player's current index
    /// and trims extra children the same way InitAudioStream does.
    /// </summary>
    private void InitSubtitleMenu(int size)
    {

        VideoPlayerMenu curMenu = GetChildWight<VideoPlayerMenu>("MenuSubtitle", m_leftMenu);
        GameObject template = GetChild("nodeTemplate", curMenu.gameObject);
        RectTransform titleList = GetChild("subList", curMenu.gameObject).GetComponent<RectTransform>();
        //先创建
        //检测数量

        for (int i = 0; i < size; i++)
        {
            MenuSubItem curButton = null;
            if (titleList.childCount <= i)
            {
                curButton = GameObject.Instantiate(template).GetComponent<MenuSubItem>();
                RectTransform cTrans = curButton.GetComponent<RectTransform>();
                cTrans.SetParent(titleList, false);
                curButton.parentPanel = curMenu;
                curMenu.items.Add(curButton);
                curMenu.AddSubItem(curButton);
            }
            else
            {
                curButton = titleList.GetChild(i).GetComponent<MenuSubItem>();
            }
            curButton.gameObject.SetActive(true);
            Text menuTitle = GetChildWight<Text>("text", curButton.gameObject);

            if (i == 0)
            {
                menuTitle.text = "无字幕";
            }
            else
            {
                menuTitle.text = string.Format("字幕{0}", i);
            }

            int subTitleIndex = i;
            if (subTitleIndex == m_videoPlayMgr.GetSubtitleIndex())
            {
                curButton.SetSelectable();
            }
            else
            {
                curButton.SetNormal();
            }

            // Each entry captures its own copy of the index; choosing 0 turns subtitles off in
            // OnSubtitleIndex.
            curButton.onClick = () =>
            {
                OnSubtitleIndex(subTitleIndex);
            };
        }

        while (titleList.childCount > size)
        {
            GameObject discard = titleList.GetChild(size).gameObject;
            BFButton discardButton = discard.GetComponent<BFButton>();
            curMenu.items.Remove(discardButton);
            GameObject.DestroyImmediate(discard);
        }
    }

    /// <summary>
    /// Online only. The offered qualities come from the player's slice list when a slice video
    /// plays, adding QAuto if it is missing. Otherwise they come from album hdtype names, with
    /// Q240P left out.
    /// </summary>
    private void UpdateQualityMenu()
    {
        if (m_olData == null)
        {
            return;
        }
        int qCount = 7;

        List<VideoQuality> menuQualitys = new List<VideoQuality>();
        int[] quaSlice = m_videoPlayMgr.GetSliceQualitys();
        if (m_videoPlayMgr.IsPlaySliceVideo && quaSlice != null)
        {
            List<VideoSliceQuality> quaList = VideoDataUtils.ParseSliceQualitys(quaSlice);
            bool foundAuto = false;
            foreach (VideoSliceQuality item in quaList)
            {
                menuQualitys.Add(item.mQuality);
                if (!foundAuto && item.mQuality == VideoQuality.QAuto)
                {
                    foundAuto = true;
                }
            }
            //存在文件没有加入auto的情况
            if (!foundAuto)
            {
                menuQualitys.Add(VideoQuality.QAuto);
            }
        }
        else
        {
            // i from 1 to 6 walks qualities 6 down to 1, since each is computed as qCount - i.
            for (int i = 1; i < qCount; i++)
            {
                VideoQuality curQuality = (VideoQuality)(qCount - i);
                string qName = VideoDataUtils.GetQualityStr(curQuality, false);
                DetailMovieAlbum found = m_olData.data.albums.FirstOrDefault(p => { return p.hdtype.Equals(qName); });
                if (curQuality != VideoQuality.Q240P && found != null)
                {
                    menuQualitys.Add(curQuality);
                }
            }
        }

        GameObject qualityPanel = GetChild("QualityBtn", m_controlPanel);
        qualityPanel.SetActive(true);

        // Button node i stands for quality 7 - i: node1 is value 6 and node6 is value 1. Qualities
        // not offered hide their node.
        for (int i = 1; i < qCount; i++)
        {
            BFButton lBtn = GetChildWight<BFButton>("quality/node" + i, qualityPanel);
            VideoQuality curType = (VideoQuality)(qCount - i);
            string qName = VideoDataUtils.GetQualityStr(curType, false);

            bool find = menuQualitys.Exists(p => { return p == curType; });

            if (find)
            {
                lBtn.gameObject.SetActive(true);
                lBtn.ClickAgain = false;
                // Selection is matched by the quality's name string against the player's current
                // quality string.
                if (qName.Equals(m_videoPlayMgr.CurQuality))
                {
                    lBtn.SetSelectable();
                }
                else
                {
                    lBtn.SetNormal();
                }
                lBtn.onClick = () => { 
                    m_videoPlayMgr.ChangeQuality(curType); 
                    OnQulity(curType);
                };
            }
            else
            {
                lBtn.gameObject.SetActive(false);
            }
        }

        // Refreshes the title and the quality label from the player's current quality.
        OnQulity(VideoDataUtils.GetQualityEnum(m_videoPlayMgr.CurQuality));
    }

    /// <summary>
    /// Takes the label of the first tip entry for the speed text, then hides all tips.
    /// </summary>
    private void InitPopTips()
    {
        m_loadingText = GetChildWight<Text>("text", m_Tips[0]);
        ShowTips(VideoTipsType.None);
    }
    #endregion

    #region local right panle
    /// <summary>
    /// Shows the episode list only for online videos whose typeid is set, parses to something other
    /// than 1 and whose total exceeds 1; a non-numeric typeid makes int.Parse throw. The menu is
    /// numbered from 1 to total.
    /// </summary>
    private void InitRightPanle(bool olVideo)
    {
        Text listTitle = GetChildWight<Text>("TitleText", m_rightList);
        if (olVideo && !string.IsNullOrEmpty(m_olData.data.typeid) && int.Parse(m_olData.data.typeid) != 1 && m_olData.data.total > 1)
        {
            m_rightList.SetActive(true);
            listTitle.text = "剧集列表";
            m_setGroup.SetNumericMenu(m_olData.data.total, OnSetChange);
        }
        else
        {
            listTitle.text = string.Empty;
            m_setGroup.Clear();
            m_rightList.SetActive(false);
        }
    }

    #endregion


    #region event

    /// <summary>
    /// Ignored for local playback or an inactive view. With no network, playback pauses. On a
    /// non-Wi-Fi connection the NoWifi tip shows for 5 seconds and playback pauses, and the pause
    /// tip is queued to follow it.
    /// </summary>
    private void OnNetworkChange(NetworkType type)
    {
        if(m_videoPlayMgr.CurVideoType == OLVideoPlayerManager.VIDEO_TYPE.PlayLocalVideo) {
            return;
        }
        if(!gameObject.activeInHierarchy) {
            return;
        }
        if(type == NetworkType.None) {
            ShowTips(VideoTipsType.NoNetwork);
            m_videoPlayMgr.Pause();
        } else {
            if(m_TipsType == VideoTipsType.NoNetwork) {
                ShowTips(VideoTipsType.None);
            }
            {
                if(type != NetworkType.Wifi) {
                    ShowTips(VideoTipsType.NoWifi);
                    m_videoPlayMgr.Pause();
                    // Set after ShowTips, which clears m_nextTips when a tip is shown, so the
                    // queued pause tip survives.
                    m_nextTips = VideoTipsType.PauseState;
                }
            }
        }
    }

    /// <summary>
    /// The player is really running now: seeking is enabled, the duration read, decode and 3D state
    /// synced and their menus rebuilt, the quality menu refreshed and audio streams loaded after a
    /// short delay.
    /// </summary>
    private void OnPlayStart()
    {
        m_replayPanel.SetActive(false);
        UpdatePlayBtn();
        m_progressBar.CanSeek = true;
        m_progressBar.TotalTime = m_videoPlayMgr.GetDuration();
        m_decodeType = m_videoPlayMgr.DecodeType;
        m_3dType = m_videoPlayMgr.Video3dMode;
        InitDecodeMenu();
        InitScreenMenu();
        UpdateQualityMenu();
           
        Coroutines.Run(InitAudioStream());
    }

    private void ChangeQualityCallback(string quality)
    {

    }

    /// <summary>
    /// Pins the control panel without auto-hide so it stays up while paused, and shows the pause
    /// tip.
    /// </summary>
    private void OnPause()
    {
        ShowControlPanel(false);
        ShowTips(VideoTipsType.PauseState);
        UpdatePlayBtn();
    }

    private void OnPlayerInfo(int what, object extra)
    {

    }

    /// <summary>
    /// Restarts the auto-hide and removes the pause tip only if that tip is the one showing.
    /// </summary>
    private void OnContinue()
    {
        ShowControlPanel(true);
        if (m_TipsType == VideoTipsType.PauseState)
        {
            ShowTips(VideoTipsType.None);
        }
        UpdatePlayBtn();
    }

    private SkinManager.SkinType m_curTheater;
    /// <summary>
    /// Applies a theater: it notifies the skin, locks the view in BigScreen, hides both side panels
    /// there and starts ad 1 or 2 for the two theater types. Other types hide the ad. The first
    /// BigScreen entry also runs the lock guide.
    /// </summary>
    private void OnSceneChange(SkinManager.SkinType theater)
    {
        m_curTheater = theater;
        App.Notifier.SendNotification("SkinPeeler", (int)theater);

        SetViewLock(theater == SkinManager.SkinType.BigScreen);
        m_leftMenu.SetActive(m_localVideo && !(m_curTheater == SkinManager.SkinType.BigScreen));
        m_rightList.SetActive(!(m_curTheater == SkinManager.SkinType.BigScreen));
        switch (theater)
        {
            case SkinManager.SkinType.Theater:
                m_adMgr.StartVideoPlayerAd(1);
                break;
            case SkinManager.SkinType.HomeTheater:
                m_adMgr.StartVideoPlayerAd(2);
                break;
            default:
                m_adMgr.HidAd();
                break;
        }

        if (theater == SkinManager.SkinType.BigScreen && !PlayerPrefs.HasKey(LockGuideKey))
        {
            PlayerPrefs.SetInt(LockGuideKey, 1);
            Coroutines.Run(StartLockGuide());
        }
    }

    /// <summary>
    /// Converts the chosen level to a 0..255 value and applies and stores it through
    /// SetPlayerBright.
    /// </summary>
    private void OnBrightness(VideoBrightness bright)
    {
        m_brightness = bright;
        SetPlayerBright(VideoDataUtils.GetBrightValue(bright));
    }

    /// <summary>
    /// Refreshes the title, then writes the short quality name on the control panel's quality
    /// button when it exists.
    /// </summary>
    private void OnQulity(VideoQuality quality)
    {
        OnVideoTitle();
        Text lText = GetChildWight<Text>("QualityBtn/Title", m_controlPanel);
        if (lText != null)
        {
            lText.text = VideoDataUtils.GetQualityStr(quality, true);
        }

    }

    private void OnScreneSize(VideoScreenSize quality)
    {
    }

    private void OnSubtitle(VideoSubtitleType type)
    {
    }

    /// <summary>
    /// While the mask has focus the centre cross is hidden; losing focus shows it again.
    /// </summary>
    private void OnScreenMask(bool focus) {
        CenterCross.Instance.SetVisible(! focus);
    }

    #endregion

    #region localAction
    /// <summary>
    /// Stops playback before the fade starts; FadeOutFinish closes the view when the fade ends.
    /// </summary>
    private void OnBackClick()
    {
        ClosePlayer();
        CameraFadeInOut.Instance.FadeOut(FadeOutFinish);
    }

    /// <summary>
    /// Acts only when the requested state differs from the current one, and reports it with
    /// lock_type "0" for locking, "1" for unlocking, and is_ol telling online from local.
    /// </summary>
    private void SetViewLock(bool lockView) {
        if (lockView != GALVETIXViewManager.Instance.IsLock) {
            Coroutines.Run(DelayLock(lockView));
            Dictionary<string, string> gaEvent = new Dictionary<string, string>();
            gaEvent["pagetype"] = "screenlock";
            gaEvent["lock_type"] = lockView ? "0" : "1";//0开启，1关闭
            gaEvent["is_ol"] = m_olData == null ? "0" : "1";

            PublicService.ReportMsg(gaEvent);
        }
    }

    /// <summary>
    /// Locking waits half a second first; unlocking happens immediately.
    /// </summary>
    private IEnumerator DelayLock(bool mLock) {
        if(mLock) {
            yield return new WaitForSeconds(0.5f);
            GALVETIXViewManager.Instance.LockView();
        } else {
            GALVETIXViewManager.Instance.UnlockView();
        }
    }

    private void OnAudioSteamIndex(BFFocusNavigation element)
    {
        if (element.actionData != null)
        {
            int index = (int)element.actionData;
            m_videoPlayMgr.SetAudioStream(index);
        }
    }

    /// <summary>
    /// Index 0 or below clears the shown text before setting the flag, since OnSubtitleText ignores
    /// everything once m_disableSubtitle is true.
    /// </summary>
    private void OnSubtitleIndex(int index)
    {
        if (index <= 0)
        {
            OnSubtitleText(string.Empty);
            m_disableSubtitle = true;
        }
        else
        {
            m_disableSubtitle = false;
            m_videoPlayMgr.SetSubtitleIndex(index);
        }
    }

    private void OnDecodeType(AlvoMex.BraneTroType type)
    {
        m_videoPlayMgr.SwitchPlayer(type);

    }

    private void On3DType(Video3DType type)
    {
        if (m_param != null)
        {
            m_param.mVideo3DType = type;
        }
        m_videoPlayMgr.SetScreenMode(type);
    }

    /// <summary>
    /// Tip currently shown; ShowTips compares against it to drop repeats.
    /// </summary>
    private VideoTipsType m_TipsType = VideoTipsType.None;
//当前自动消失的tip

    private float m_tipsTime = 0;
    /// <summary>
    /// Tip waiting for the current auto-hiding tip to expire, such as the pause tip behind NoWifi.
    /// </summary>
    private VideoTipsType? m_nextTips = null;
    /// <summary>
    /// True while m_tipsTime counts down for the current tip.
    /// </summary>
    private bool m_autoHidTip;
    /// <summary>
    /// 视频播放器会调用这个函数展示当前状态
    /// 观影室则自行处理。
    /// </summary>
    private void PlayTipsCallback(VideoTipsType type, string text)
    {
        ShowTips(type, text);
    }

    /// <summary>
    /// When the timer expires it clears the tip area and then shows any queued tip. Showing None
    /// returns before m_nextTips is reset, so the queue survives the clear.
    /// </summary>
    private void UpdateTips()
    {
        if (m_autoHidTip)
        {
            m_tipsTime -= Time.deltaTime;
            if (m_tipsTime < 0)
            {
                ShowTips(VideoTipsType.None, null);
                if (m_nextTips != null)
                {
                    VideoTipsType tips = (VideoTipsType)m_nextTips;
                    m_nextTips = null;
                    ShowTips(tips);
                }
            }
        }
    }

    /// <summary>
    /// Apart from ShowInfo and None, a tip equal to the current one is ignored, and NoNetwork is
    /// always ignored. HidLoading clears the area only while Loading shows. A pause tip arriving
    /// during NoWifi is queued. Otherwise all tips are hidden and the matching m_Tips entry is
    /// shown with its timer.
    /// </summary>
    public void ShowTips(VideoTipsType type, string text = null)
    {

        if (type != VideoTipsType.ShowInfo && type != VideoTipsType.None)
        {
            if (type == VideoTipsType.NoNetwork || m_TipsType == type)
            {
                return;
            }
        }

        // HidLoading only clears the tip area while the loading tip shows, so it cannot remove a
        // pause or network tip.
        if (type == VideoTipsType.HidLoading)
        {
            if (m_TipsType != VideoTipsType.Loading)
            {
                return;
            }
            else
            {
                type = VideoTipsType.None;
            }
        }

        //弱网又发来继续播放的指令
        if (m_TipsType == VideoTipsType.NoWifi && type == VideoTipsType.PauseState)
        {
            m_nextTips = type;
            return;
        }

        m_TipsType = type;
        foreach (GameObject obj in m_Tips)
        {
            obj.SetActive(false);
        }

        m_curTips = null;
        m_autoHidTip = false;
        // Values 13 and above have no entry in m_Tips, so they only clear the area.
        if (type == VideoTipsType.None || (int)type >= 13)
        {
            //无需处理
            return;
        }

        m_curTips = m_Tips[(int)type];
        m_curTips.SetActive(true);
        m_nextTips = null;
        //分情况处理
        switch (type)
        {
            case VideoTipsType.Loading:
                UpdateLoading();
                break;
            case VideoTipsType.ShowInfo:
                Text loText = GetChildWight<Text>("text", m_curTips);
                loText.text = text;
                m_autoHidTip = true;
                m_tipsTime = 3;
                break;
            case VideoTipsType.PlayContinue:
                Text pText = GetChildWight<Text>("text", m_curTips);
                pText.text = string.Format("从{0}续播", text);
                m_autoHidTip = true;
                m_tipsTime = 3;
                break;

            case VideoTipsType.ChangeQuality:
                // The first four children are quality badges; only the one whose name equals text
                // stays visible.
                for (int i = 0; i < 4; i++)
                {
                    Transform child = m_curTips.transform.GetChild(i);
                    child.gameObject.SetActive(child.name.Equals(text));
                }

                m_autoHidTip = true;
                m_tipsTime = 3;
                break;

            // The NoWifi tip stays 5 seconds; when it expires, UpdateTips shows any queued pause
            // tip.
            case VideoTipsType.NoWifi:
                m_autoHidTip = true;
                m_tipsTime = 5;
                break;

            // Set without a timer, so this tip would remain until another tip replaces it.
            case VideoTipsType.NoNetwork:
                m_autoHidTip = false;
                m_tipsTime = 3;
                break;

            case VideoTipsType.PlayAutoNext:
            case VideoTipsType.ToHot:
            case VideoTipsType.LockView:
            case VideoTipsType.UnlockView:
            case VideoTipsType.BatteryLow:
                m_autoHidTip = true;
                m_tipsTime = 3;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// For online videos it builds rich text: the title, then a grey " | quality" and " | 3D" when
    /// is_3d is non-zero. For a title A that gives "A&lt;color=#AAAAAAFF&gt; | quality |
    /// 3D&lt;/color&gt;". Local videos show only their name, and with neither source the title is
    /// empty.
    /// </summary>
    private void OnVideoTitle()
    {
        string curTitle = string.Empty;
        string curQuality = m_videoPlayMgr.CurQuality;
        // Normalizes the player's quality string to its short display name through the enum.
        curQuality = VideoDataUtils.GetQualityStr(VideoDataUtils.GetQualityEnum(curQuality), true);

        if (m_olData != null)
        {
            curTitle += m_olData.data.title;

            curTitle = curTitle + "<color=#AAAAAAFF> | " + curQuality;
            if (m_olData.data.is_3d != 0)
            {
                curTitle += " | 3D";
            }
            curTitle += "</color>";
        }
        else if (m_localData != null)
        {
            curTitle += m_localData.name;
        }

        m_titleText.text = curTitle;
    }

    /// <summary>
    /// Episode menu numbers start at 1 and the player's sets at 0: menu 3 calls ChangeSet(2).
    /// OnPlayPrepared adds the 1 back.
    /// </summary>
    private void OnSetChange(object setIndex)
    {
        int index = (int)setIndex;
        m_videoPlayMgr.ChangeSet(index - 1);
    }

    // UI回调
    private void UpdatePlayBtn()
    {
        bool isPause = m_videoPlayMgr.IsPauseState;
        GameObject icon = GetChild("PlayBtn/playIcon", m_bottomPanel);
        icon.SetActive(isPause);
        icon = GetChild("PlayBtn/pauseIcon", m_bottomPanel);
        icon.SetActive(!isPause);
    }

    /// <summary>
    /// Ignored until the player reports a loaded video, then toggles between pause and continue.
    /// </summary>
    private void OnPlayBtn()
    {
        if (!m_videoPlayMgr.IsLoaded())
        {
            return;
        }

        bool isPause = m_videoPlayMgr.IsPauseState;
        if (isPause)
        {
            m_videoPlayMgr.Continue();
        }
        else
        {
            m_videoPlayMgr.Pause();
        }
        UpdatePlayBtn();
    }

    private void OnRefreshBtn()
    {

    }

    /// <summary>
    /// Any sound level above 0 shows the on icon; 0 or less shows the off icon.
    /// </summary>
    private void OnSoundBtn(int sound)
    {
        GameObject sondIcon = GetChild("soundBtn/soundOnIcon", m_controlPanel);
        sondIcon.SetActive((sound > 0));
        sondIcon = GetChild("soundBtn/soundOffIcon", m_controlPanel);
        sondIcon.SetActive((sound <= 0));
    }

    private void SetCurTimeText(string str)
    {
        m_curTimeText.text = str;
    }

    private void SetTotalTimeText(string str)
    {
        m_totalTimeText.text = "/" + str;
    }

    /// <summary>
    /// The player has subtitle tracks: subtitles are re-enabled and the menu is rebuilt with the
    /// player's subtitle count.
    /// </summary>
    private void OnInitSubtitle()
    {
        m_disableSubtitle = false;
        OnVideoTitle();
        InitSubtitleMenu(m_videoPlayMgr.GetSubtitleNum());
    }

    /// <summary>
    /// Quits with true, blocks seeking and shows the replay panel.
    /// </summary>
    private void OnPlayEnd()
    {
        //播放完毕
        m_videoPlayMgr.Quit(true);
        if (m_progressBar != null)
        {
            m_progressBar.CanSeek = false;
        }
        m_replayPanel.SetActive(true);
    }

    /// <summary>
    /// Online videos restart from set 0 and local videos reload. After ClosePlayer has nulled both
    /// sources, nothing starts.
    /// </summary>
    private void OnReplayClick() {
        m_replayPanel.SetActive(false);
        if(m_olData != null) {
            StartPlayOLVideo(0);
        } else if(m_localData != null) {
            StartPlayLocalVideo();
        }
    }

    /// <summary>
    /// Highlights the episode the player prepared, converting its 0-based set index to the 1-based
    /// menu number.
    /// </summary>
    private void OnPlayPrepared()
    {
        //MUlti SET
        m_setGroup.SetMenuSelect(m_videoPlayMgr.CurPlaySetIndex + 1);
        OnQulity(VideoDataUtils.GetQualityEnum(m_videoPlayMgr.CurQuality));
    }

    private void OnSubtitleText(string text)
    {
        if (m_disableSubtitle)
        {
            return;
        }
        if (m_subtitleText != null)
        {
            m_subtitleText.text = text;
        }
    }

    /// <summary>
    /// Sizes 1, 2 and 3 give 46, 38 and 30 points; other values leave the font unchanged.
    /// </summary>
    private void OnSubtitleSize(int type)
    {
        if (m_subtitleText == null)
        {
            return;
        }

        if (type == 1)
        {
            m_subtitleText.fontSize = 46;
        }
        else if (type == 2)
        {
            m_subtitleText.fontSize = 38;
        }
        else if (type == 3)
        {
            m_subtitleText.fontSize = 30;
        }
    }

    private void OnScreenTurn(bool toUper)
    {
        m_videoPlayMgr.ScreenTurn(toUper ? 90 : -90);
    }

    /// <summary>
    /// Only local videos switch; the panorama view receives the same data and play settings.
    /// </summary>
    private void Goto360Player()
    {
        if (m_localData != null)
        {
            App.Notifier.SendNotification("OpenPanoramaVideoPlayView",m_localData, m_param);
        }
    }

    /// <summary>
    /// Scales the 0..1 bar value by the duration: 0.25 of 120000 seeks to 30000.
    /// </summary>
    private void OnProgressHit(float value)
    {
        if (null != m_videoPlayMgr)
        {
            int duration = m_videoPlayMgr.GetDuration();
            m_videoPlayMgr.SetSeekPos((int)(value * duration));
        }
    }

    /// <summary>
    /// With true the panel hides after 3 seconds; with false it stays until shown again with true.
    /// </summary>
    public void ShowControlPanel(bool autoHid)
    {
        m_controlPanel.SetActive(true);
        m_autoHidControl = autoHid;
        if (autoHid)
        {
            m_autoHidTime = 3;
        }
    }

    /// <summary>
    /// Refuses to hide while paused so the controls stay reachable.
    /// </summary>
    private void HidControlPanel()
    {
        //暂停状态下不允许自动隐藏
        if (m_videoPlayMgr.IsPauseState)
        {
            return;
        }
        m_controlPanel.SetActive(false);
        m_autoHidControl = false;
    }

    /// <summary>
    /// Runs only once a video is loaded and never in live mode. A duration of 0 or less shows
    /// zeros, and a negative position keeps the previous values. Position 30000 of 120000 sets the
    /// bar to 0.25.
    /// </summary>
    private void UpdateProgress()
    {
        if (m_videoPlayMgr.IsLoaded())
        {
            int dura = m_videoPlayMgr.GetDuration();
            int cur = m_videoPlayMgr.GetCurrentPosition();
            if (!m_curLiveMode)
            {
                if (dura <= 0)
                {
                    m_progressBar.SetValue(0);
                    SetCurTimeText(BFProgressBar.FormatIntToTimeStr(0));
                    SetTotalTimeText(BFProgressBar.FormatIntToTimeStr(0));
                }
                else
                {
                    if (cur >= 0)
                    {
                        m_progressBar.SetValue(cur / (float)dura);
                        SetCurTimeText(BFProgressBar.FormatIntToTimeStr(cur));
                        SetTotalTimeText(BFProgressBar.FormatIntToTimeStr(dura));
                    }
                }
            }
        }
    }

    /// <summary>
    /// Runs only while no tip is active. The speed is shifted right by 10 bits (divided by 1024):
    /// 204800 shows "200kb/s", and 0 or less clears the text.
    /// </summary>
    private void UpdateLoading()
    {
        if (m_TipsType == VideoTipsType.None)
        {
            int speed = m_videoPlayMgr.GetSpeed();
            if (speed <= 0)
            {
                m_loadingText.text = string.Empty;
            }
            else
            {
                m_loadingText.text = string.Format("{0}kb/s", speed >> 10);
            }
        }
    }

    /// <summary>
    /// Looks up the volume button in the current control panel, replacing the public reference,
    /// then refreshes its icon if the view is active.
    /// </summary>
    public void UpdateVolume()
    {
        m_volumePanel = GetChildWight<VolumePopView>("AudioButton", m_controlPanel);

        if (isActiveAndEnabled && m_volumePanel != null)
            m_volumePanel.FreshImage();
    }

    /// <summary>
    /// The panel stays pinned while seeking runs; StopSeek restarts its auto-hide.
    /// </summary>
    public void StartSeek(bool forward)
    {
        ShowControlPanel(false);
        m_videoPlayMgr.StartSeekRepick(forward);
    }

    public void StopSeek()
    {
        ShowControlPanel(true);
        m_videoPlayMgr.StopSeekRepick();
    }
    #endregion

    #region //LocalVideo

    /// <summary>
    /// Settings are handed over before the bottom panel, episode list, menus and title are rebuilt,
    /// and then the online detail is decoded and loaded at the given set. Seeking stays off until
    /// OnPlayStart.
    /// </summary>
    public void StartPlayOLVideo(int? setIndex = null)
    {
        m_videoPlayMgr.SetExtraData(m_param);
        InitBottom(false);
        InitRightPanle(true);
        SelectMenu(true);
        OnVideoTitle();
        ShowControlPanel(true);
        OLVideoDetail detail = VideoDataUtils.DecodeDetail(m_olData);
        m_videoPlayMgr.LoadMovie(detail, setIndex);
        UpdatePlayBtn();
        UpdateQualityMenu();

        m_progressBar.CanSeek = false;
    }

    /// <summary>
    /// A 3D type in m_param overrides the one decoded from the local data. Socket sources wait 3
    /// seconds before loading.
    /// </summary>
    public void StartPlayLocalVideo()
    {
        m_videoPlayMgr.SetExtraData(m_param);
        LocalVideoDetail localDetail = VideoDataUtils.DecodeLocalDetail(m_localData);
        if (m_param != null && m_param.mVideo3DType != null)
        {
            localDetail.video3Dtype = m_param.mVideo3DType.Value;
        }

        m_progressBar.CanSeek = false;
        float delay = 0;
        if (localDetail.sourceType == (int)LocalVideoSouceType.Scoket)
        {
            //因为本地文件，无法进行更好的skinview和videoplayerview之间的过度
            delay = 3.0f;
        }

        // Runs on the main thread after the delay and only if local data is still set, since
        // closing the view in between nulls it through ClosePlayer.
        Loom.QueueOnMainThread(() =>
        {
            if (this.m_localData != null)
            {
                InitBottom(false);
                InitRightPanle(false);
                SelectMenu(false);
                OnVideoTitle();
                ShowControlPanel(true);
                m_videoPlayMgr.LoadLocalMovie(localDetail);
                UpdatePlayBtn();
            }

        }, delay);
    }
    #endregion

    #region //LiveVideo

    /// <summary>
    /// Switches to the live panel, registers the live-info callback and then starts loading the
    /// live stream.
    /// </summary>
    public void StartLive()
    {
        m_videoPlayMgr.SetExtraData(m_param);
        InitBottom(true);
        m_videoPlayMgr.LiveInfoCallback = OnRequestLiveInfo;

        m_videoPlayMgr.LoadLive();
    }


    private void OnRequestLiveInfo() {
    }
    private void OnLiveSteamInfo(LiveSteamInfo info)
    {
    }
    #endregion

    #region Test
    /// <summary>
    /// Starts the fixed test source after 5 seconds and fills the episode menu with 616 entries.
    /// </summary>
    public void TestPlay()
    {
        StartCoroutine(DelayPlay(tUrl));
        m_setGroup.SetNumericMenu(616, OnSetChange);
    }

    private IEnumerator DelayPlay(string url)
    {
        yield return new WaitForSeconds(5);
        // Plays with the CPU decoder as 2D, passing 0 as the last argument.
        m_videoPlayMgr.StartPlay(AlvoMex.BraneTroType.CPU_PLAYER, url, Video3DType.Video2D, 0);
    }
    #endregion
}
