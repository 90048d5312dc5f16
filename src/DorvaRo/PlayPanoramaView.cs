/*
 * Runs the panoramic video playback screen. It turns a play request (an online panorama detail, a
 * live-stream URL, or a local video) into a VideoParameter and builds sphere or cube display
 * meshes under the scene object. It then starts loading through OLVideoPlayerManager and reacts to
 * that player's callbacks to drive the progress bar, time labels and tip overlays. OnOpen calls
 * Awake to wire the callbacks and prepare the scene, and StartPlay must come after it. StartPlay
 * sets angle, which JudgeModeType uses when it rebuilds the meshes that the player manager holds.
 * PreBack undoes the scene changes, and Back or OnClose triggers it exactly once per session
 * through isBack.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System;
using DorvaRo;
using Services;
using System.Text;

namespace DorvaRo {
    public class PlayPanoramaView : BaseView {
        #region VRShow


        /// <summary>
        /// Closes the settings panel and re-enables PanoFollow so the canvas follows the head
        /// again.
        /// </summary>
        [SerializeField] private BFButton _closeSettingViewButton;

        /// <summary>
        /// Settings panel that the settings button opens; every path that shows or hides the
        /// controls also deactivates it.
        /// </summary>
        [SerializeField] private GameObject _panoSettingView;

        /// <summary>
        /// Re-requests live stream info through OnRequestLiveInfo.
        /// </summary>
        [SerializeField] private BFButton _refreshButton;

        /// <summary>
        /// 返回按钮
        /// </summary>
        [SerializeField] private BFButton _backButton;

        /// <summary>
        /// 显示按钮
        /// </summary>
        [SerializeField] private BFButton _showButton;

        /// <summary>
        /// 设置按钮 [自定义]
        /// </summary>
        [SerializeField] private BFButton _settingButton;


        /// <summary>
        /// 显示界面
        /// </summary>
        [SerializeField] private RectTransform _allPanel;

        /// <summary>
        /// 时间
        /// </summary>
        [SerializeField] private Text _timeText;

        /// <summary>
        /// 总时间
        /// </summary>
        [SerializeField] private Text _totalTimeText;

        /// <summary>
        /// 视频控制组建
        /// </summary>
        [SerializeField] private OLVideoPlayerManager _videoPlayerManager;

        /// <summary>
        /// 进度条
        /// </summary>
        [SerializeField] private BFProgressBar _progressBar;

        /// <summary>
        /// 切换按钮
        /// </summary>
        [SerializeField] private BFSwitchButton _switchButton;

        /// <summary>
        /// 播放Prefab
        /// </summary>
        [SerializeField] private SphereMeshCreater _sphereMeshCreater;

        /// <summary>
        /// 显示在线
        /// </summary>
        [SerializeField] private RectTransform _onlinePanel;

        /// <summary>
        /// Holds the DefinitionComponent, which Awake initialises and VideoEnd and PreBack reset.
        /// </summary>
        [SerializeField] private RectTransform definition;

        /// <summary>
        /// 显示本地
        /// </summary>
        [SerializeField] private RectTransform _localPanel;
        /// <summary>
        /// 底部面板
        /// </summary>
        [SerializeField] private Transform _buttonPanel;

        /// <summary>
        /// 所有的主UI
        /// </summary>
        [SerializeField] private GameObject _mainCanvas;

        /// <summary>
        /// 亮度组件
        /// </summary>
        [SerializeField] private LightComponent lightComponent;

        /// <summary>
        /// 解码组件
        /// </summary>
        [SerializeField] private DecodeComponent decodeComponent;

        /// <summary>
        /// 样式组件
        /// </summary>
        [SerializeField] private PattrenComponent pattrenComponent;
        [SerializeField] private GameObject _popTips;

        /// <summary>
        /// Tip objects indexed by the integer value of VideoTipsType, so their order must match
        /// that enum up to VideoTipsType.Count.
        /// </summary>
        [SerializeField] private List<GameObject> m_Tips;

        /// <summary>
        /// Active for non-live playback; StartPlay swaps it with liveObj, and only the live branch
        /// shows liveObj.
        /// </summary>
        [SerializeField] private GameObject normalObj;
        [SerializeField] private GameObject liveObj;
        #endregion

        #region Variable
        /// <summary>
        /// 选择面板
        /// </summary>
        private BFSelectablePanel _parentPanel;
        /// <summary>
        /// 提供时间字符串
        /// </summary>
        private StringBuilder _timeStringBuilder;


        /// <summary>
        /// 数据提供
        /// </summary>
        private PlayViewDataController _playViewDataController;

        /// <summary>
        /// Supplies the saved brightness that PreBack restores when leaving playback.
        /// </summary>
        private SettingDataController _settingDataController;

        /// <summary>
        /// 是否在滑动中
        /// </summary>
        private bool _isSeeking;

        /// <summary>
        /// The no-network popup while it is open, so Wi-Fi coming back can close it.
        /// </summary>
        private ViewInfo _netPopupInfo;

        /// <summary>
        /// Mirrors whether the player is running, so the switch button knows whether its next click
        /// pauses or continues.
        /// </summary>
        bool _isPlaying = true;
        #endregion

        #region Control Variable
        /// <summary>
        /// Canvas position and rotation taken on the first Awake; ResetGyro and PreBack put the
        /// canvas back to them.
        /// </summary>
        private Vector3 _canvasPosition;
        private Vector3 _canvasEuler;
        /// <summary>
        /// The app quit button; it is hidden while this view is open and shown again by PreBack.
        /// </summary>
        private GameObject _quitButton;
        /// <summary>
        /// Seconds since the controls were last shown or refocused; Update hides the panel once
        /// this passes 3 while isUpdate is set and the video plays.
        /// </summary>
        float currentTime;
        bool isUpdate;

        /// <summary>
        /// Parent of every display mesh that CreateSphere and CreateCube build.
        /// </summary>
        private GameObject _sceneObject;

        /// <summary>
        /// Gyro reset object whose ResetFollow target Y is set on each Awake and set to another
        /// value by PreBack.
        /// </summary>
        private GameObject _resetObject;

        private GameObject _particlesObject;

        /// <summary>
        /// Makes Awake's one-time setup run only on the first call, even though OnOpen calls Awake
        /// on every open.
        /// </summary>
        private bool _isStart = false;

        /// <summary>
        /// Head object whose X and Z rotation Update copies onto the floating buttons each frame.
        /// </summary>
        private GameObject alroliaVrHead;

        /// <summary>
        /// Seconds of steady playback required before the HD capability test result is recorded and
        /// reported.
        /// </summary>
        private readonly float totalTime4K = 30f;
        private float time4K = 0f;
        /// <summary>
        /// Set by VideoStart when a 4k online or local video plays on a device without HD ability
        /// that has not locked 4K; Update clears it after reporting.
        /// </summary>
        private bool isUpdate4K = false;
        #endregion


        /// <summary>
        /// True between a Loading tip and a HidLoading tip, so that buffering time is not counted
        /// toward the 4K timer.
        /// </summary>
        private bool isLoading = false;
        /// <summary>
        /// Currently visible tip object, or null when all tips are hidden.
        /// </summary>
        private GameObject m_curTips;
        //提示显示时间 仅自动隐藏类提示使用
        float m_tipsTime;

        //自动隐藏标记
        bool m_autoHidTip;
        /// <summary>
        /// Last tip type shown; ShowTips ignores a repeat of it, and Update animates the loading
        /// icon while it is Loading.
        /// </summary>
        VideoTipsType m_TipsType;
        //自动刷新时间间隔
        private float m_interval = 1.0f;
        //自动刷新时间
        private float m_tTime;
        /// <summary>
        /// Speed label and spinner of the loading tip, fetched once by InitPopTips.
        /// </summary>
        Text m_loadingText;
        RectTransform icon;
        /// <summary>
        /// Yaw offset in degrees that JudgeModeType adds to every mesh; StartPlay sets it per
        /// source and PreBack clears it to 0.
        /// </summary>
        int angle;
        private PanoramaDetailMoviePageVO panoramaDetailMoviePageVO;
        private DetailLivePageVO detailLivePageVO;
        /// <summary>
        /// Live source address, kept so refresh and live-info requests can decode it again.
        /// </summary>
        string url = string.Empty;
        bool isLive = false;

        //设置重播
        BFButton m_replayBtn;
        /// <summary>
        /// Last play request, reused by the replay button and checked by VideoStart for the source
        /// type.
        /// </summary>
        private NotificationData notificationData;
        private VideoViewparam _videoViewParam;

        /// <summary>
        /// Black backing spheres built only for 180-degree modes, one per eye layer.
        /// </summary>
        private GameObject _leftObj;
        private GameObject _rightObj;
        /// <summary>
        /// Textures saved from the old meshes before they are destroyed, so newly built meshes keep
        /// showing the current video frame.
        /// </summary>
        private Texture _leftTexture;
        private Texture _rightTexture;
        /// <summary>
        /// Yaw of each new mesh read right after creation; JudgeModeType adds angle to it.
        /// </summary>
        private float _leftmeshY;
        private float _rightmeshY;
        private float _leftObjY;
        private float _rightObjY;
        /// <summary>
        /// Blocks Show until VideoStart fires, so the control panel cannot appear before a video is
        /// running.
        /// </summary>
        private bool locked = true;

        /// <summary>
        /// Unity calls this on activation, and OnOpen calls it again on each open. Only the code
        /// above the _isStart guard runs every time.
        /// </summary>
        void Awake() {
            // Runs on every call, before the guard, so the reset-follow target Y is applied again
            // on each open after PreBack changed it.
            _resetObject = GameObject.Find("HeadCtrl").transform.FindChild("head/Container/ResetGyro").gameObject;

            _resetObject.GetComponent<ResetFollow>().SetTargetDefaultPositionY(-14.6f);
            //下面的代码可缓存
            if (_isStart) {
                return;
            }
            _isStart = true;
            //初始化提示
            InitPopTips();

            alroliaVrHead = GameObject.Find("AlroliaVrHead");
            _particlesObject = GameObject.Find("SceneObject").transform.FindChild("ParticleRoot").gameObject;
            _mainCanvas = GameObject.Find("MainCanvas");
            _sceneObject = GameObject.Find("SceneObject");
            // Starts with two mono 360 spheres; JudgeModeType destroys and replaces them once a
            // play request sets the real mode.
            _videoPlayerManager._leftmesh=CreateSphere(360f);
            _videoPlayerManager._rightmesh = CreateSphere(360f);
           
            _videoPlayerManager.BackgroundRenderer = _videoPlayerManager._leftmesh.GetComponent<MeshRenderer>();
            // The canvas position comes from SettingController.canvasInitPos and not from the
            // canvas itself, while the rotation is read from the live canvas.
            _canvasPosition = SettingController.canvasInitPos;
            _canvasEuler = _mainCanvas.transform.eulerAngles;
            _parentPanel = _allPanel.GetComponent<BFSelectablePanel>();
            _playViewDataController = Singleton<PlayViewDataController>.Instance;
            _settingDataController = Singleton<SettingDataController>.Instance;
            _playViewDataController.VideoPlayerManager = _videoPlayerManager;
            // The data controller calls back into this view: ChangeCallback tears playback down,
            // and StateCallback stops the auto-hide timer.
            _playViewDataController.ChangeCallback = new Action(ChangeCallback);
            _playViewDataController.StateCallback = new Action(ResetState);
            _videoPlayerManager.VideoSeekEndCallback = SeekEnd;
            _videoPlayerManager.VideoEndCallback = VideoEnd;
            _videoPlayerManager.VideoStartCallback = VideoStart;

            //提示框显示回调
            _videoPlayerManager.PauseCallback = OnPause;
            _videoPlayerManager.ContinueCallback = OnContinue;
            _videoPlayerManager.ShowTipsCallback = PlayTipsCallback;
            // Subscribed with += but never removed in the shown code; the _isStart guard keeps a
            // second subscription from being added.
            GALVETIXInputManager.SavePowerCallback += OnSavePower;
            _videoPlayerManager.VideoInfoCallback = OnPlayerInfo;
            _videoPlayerManager.PreparedCallback = OnPlayPrepared;
            InitClickEvent();
            //清晰度设置
            definition.GetComponent<DefinitionComponent>().Init();
            _quitButton = GameObject.Find("QuitAppBtn");
        }
        private void OnPlayerInfo(int what, object extra)
        {
        }
        private void OnContinue()
        {
        }
        /// <summary>
        /// When the player is prepared, the detail or live page data is passed on, but only while
        /// the online panel is showing. The live or movie callback is chosen by isLive.
        /// </summary>
        private void OnPlayPrepared()
        {
            if (_onlinePanel.gameObject.activeSelf)
            {
                if (isLive)
                {
                    if (_playViewDataController.DetailLivePageVO != null)
                    {
                        _playViewDataController.DetailLivePageVO(detailLivePageVO);
                    }
                }
                else
                {
                    if (_playViewDataController.PanoramaDetailMoviePageVOCallBack != null)
                    {
                        _playViewDataController.PanoramaDetailMoviePageVOCallBack(panoramaDetailMoviePageVO);
                    }
                }
               
            }
        }
        /// <summary>
        /// 省电模式
        /// </summary>
        /// <param name="onSave"></param>
        public void OnSavePower(bool onSave)
        {
            // Ignored while the view is inactive; otherwise entering power saving pauses playback
            // and tries to show the controls, which Show refuses while locked.
            if (!isActiveAndEnabled) return;
            if (onSave == true)
            {
                if (_videoPlayerManager != null)
                {
                    _videoPlayerManager.Pause();
                }
                //显示操作面板
                Show();
            }
        }
        /// <summary>
        /// Tracks loading state for the 4K timer, then passes the tip on to ShowTips.
        /// </summary>
        void PlayTipsCallback(VideoTipsType type, string text)
        {
            if (type == VideoTipsType.Loading)
            {
                isLoading = true;
            }
            else if (type == VideoTipsType.HidLoading)
            {
                isLoading = false;
            }
            ShowTips(type, text);
        }
        /// <summary>
        /// 每帧更新提示
        /// </summary>
        void UpdateTips()
        {
            //如果为自动隐藏类型、更新计时器
            if (m_autoHidTip)
            {
                // Counts down the 3 seconds that ShowTips sets for auto-hiding tips, then hides
                // the tip once the count goes below zero.
                m_tipsTime -= Time.deltaTime;
                if (m_tipsTime < 0)
                {
                    if (m_curTips != null)
                    {
                        m_curTips.SetActive(false);
                    }
                    m_autoHidTip = false;
                }
            }
        }
        /// <summary>
        /// 每秒更新LOAD提示
        /// </summary>
        void UpdateLoading()
        {
            //如果为BUFFER类型、则更新BUFFER文本
            if (m_TipsType == VideoTipsType.Loading)
            {
                // Speed from the player, shown in kilobytes by shifting right 10 bits: for example
                // 204800 becomes "200kb/s". Zero or negative clears the label.
                int speed = _videoPlayerManager.GetSpeed();
                if (speed <= 0)
                {
                    m_loadingText.text = string.Empty;
                }
                else
                {
                    m_loadingText.text = string.Format("{0}kb/s", speed >> 10);
                }
                // Turns the spinner 1 degree on each call, which adds to the 2 degrees per frame
                // applied in Update.
                icon.localEulerAngles = new Vector3(icon.localEulerAngles.x, icon.localEulerAngles.y, icon.localEulerAngles.z + 1);
            }
        }
        /// <summary>
        /// 初始化所有提示栏
        /// </summary>
        private void InitPopTips()
        {
            // Reads the label and spinner from the first tip object; UpdateLoading writes to these
            // whenever the current tip type is Loading.
            m_loadingText = GetChildWight<Text>("text", m_Tips[0]);
            icon = GetChildWight<RectTransform>("icon", m_Tips[0]);
        }
        /// <summary>
        /// 显示播放提示界面
        /// 自动隐藏类型提示需要设置时间较长时间后调一次ShowTips(type,null)隐藏提示
        /// 手动隐藏类型提示需要自己在合适地方调用ShowTips(type,null)隐藏提示
        /// </summary>
        /// <param name="type"></param>
        public void ShowTips(VideoTipsType type, string text = null)
        {
            // Any type other than ShowInfo or None is dropped if it is NoNetwork or repeats the
            // current type. ShowInfo and None always get through, so a new info text can replace
            // an old one.
            if (type != VideoTipsType.ShowInfo && type != VideoTipsType.None)
            {
                if (type == VideoTipsType.NoNetwork || m_TipsType == type)
                {
                    return;
                }
            }
            // HidLoading only acts while Loading is showing, and it then becomes None so that
            // every tip is hidden. In all other cases it does nothing.
            if (type == VideoTipsType.HidLoading)
            {
                if (m_TipsType == VideoTipsType.Loading)
                {
                    type = VideoTipsType.None;
                }
                else
                {
                    return;
                }
            }
            // Every tip is hidden and the auto-hide flag cleared before the new one is chosen, so
            // at most one tip object is ever active.
            m_TipsType = type;

            foreach (var item in m_Tips)
            {
                item.SetActive(false);
            }
            m_curTips = null;

            m_autoHidTip = false;

            // None and values from Count upward leave all tips hidden; any other value is used
            // directly as an index into m_Tips.
            if (type == VideoTipsType.None || type >= VideoTipsType.Count)
            {
                return;
            }
            m_curTips = m_Tips[(int)type];
            m_curTips.SetActive(true);

            switch (type)
            {
                case VideoTipsType.Loading:
                    // Fills the speed label at once instead of waiting for the once-per-second
                    // refresh in Update.
                    UpdateLoading();
                    break;
                case VideoTipsType.ShowInfo:
                    Text infoStr = GetChildWight<Text>("text", m_curTips);
                    infoStr.text = text;
                    m_autoHidTip = true;
                    m_tipsTime = 3f;
                    break;
                case VideoTipsType.PlayContinue:
                    Text timeStr = GetChildWight<Text>("text", m_curTips);
                    timeStr.text = string.Format("从{0}续播", text);
                    m_autoHidTip = true;
                    m_tipsTime = 3f;
                    break;
                case VideoTipsType.ChangeQuality:
                    // Shows only the child among the first four whose name equals the text passed
                    // in; the tip needs at least four children.
                    for (int i = 0; i < 4; i++)
                    {
                        Transform child = m_curTips.transform.GetChild(i);
                        child.gameObject.SetActive(child.name.Equals(text));
                    }
                    m_autoHidTip = true;
                    m_tipsTime = 3f;
                    break;
                // These tips only need to be shown and hidden again after 3 seconds.
                case VideoTipsType.NoWifi:
                case VideoTipsType.PlayAutoNext:
                case VideoTipsType.ToHot:
                case VideoTipsType.LockView:
                case VideoTipsType.UnlockView:
                case VideoTipsType.BatteryLow:
                    m_autoHidTip = true;
                    m_tipsTime = 3f;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 视频暂停
        /// </summary>
        private void OnPause()
        {
            // Sets the button image and _isPlaying before pausing, so the next switch click
            // resumes playback.
            _switchButton.SwitchImage("playerbar_play");
            _isPlaying = false;
            _videoPlayerManager.Pause();
        }
        /// <summary>
        /// 重播点击监听
        /// </summary>
        private void OnReplayClick()
        {
            // Replays by sending the stored request through StartPlay again; the button stays
            // hidden if nothing has been played.
            m_replayBtn.gameObject.SetActive(false);
            if (null != notificationData)
            {
                StartPlay(notificationData);
            }
        }
        public override void OnOpen() {
            base.OnOpen();
            // Awake runs again here, but past the _isStart guard it only reapplies the
            // reset-follow target.
            Awake();
            //播放界面视频出错重播
            m_replayBtn = GetChildWight<BFButton>("replayBtn", m_Tips[(int)VideoTipsType.NetErr]);
            m_replayBtn.onClick = OnReplayClick;
            m_replayBtn.gameObject.SetActive(false);
            _buttonPanel.gameObject.SetActive(true);
            if (_quitButton != null) {
                _quitButton.SetActive(false);
            }
            // A new PanoFollow is added on every open; PreBack removes it with DestroyImmediate,
            // so each open and close pair leaves none behind.
            _mainCanvas.AddComponent<PanoFollow>();
            App.SkinMgr.gameObject.SetActive(false);
            _particlesObject.SetActive(false);

            // Paired with the unsubscribe in OnClose; NetworkCallback only reacts during online
            // video.
            AndroidCallback.Instance.NetworkCallback += NetworkCallback;
            //隐藏提示信息
            ShowTips(VideoTipsType.None);
        }

        /// <summary>
        /// Ends a drag seek: Update resumes moving the slider and the button shows pause.
        /// </summary>
        private void SeekEnd()
        {
            _switchButton.SwitchImage("playerbar_pause");
            _isPlaying = true;
            _isSeeking = false;
        }

        /// <summary>
        /// At the end of the video the player quits, the controls are hidden, seeking is disabled
        /// and the settings panel closed, and only the replay button remains.
        /// </summary>
        private void VideoEnd()
        {
            _videoPlayerManager.Quit(true);
            Hide();
            ResetProgress();
            _isPlaying = true;
            _isSeeking = false;
            _progressBar.CanSeek = false;
            definition.GetComponent<DefinitionComponent>().ResetData();
            //重置重播状态
            m_replayBtn.gameObject.SetActive(true);
            _settingButton.transform.FindChild("ImageHover").gameObject.SetActive(false);
            _mainCanvas.GetComponent<PanoFollow>().SetEnable(true);
            _panoSettingView.SetActive(false);
        }

        public override void ViewBind() {
            base.ViewBind();
            // Registers the action named after PlayPanoramaViewAction, so its notifications reach
            // this view.
            RegisterAction(typeof(PlayPanoramaViewAction).Name);
        }

        /// <summary>
        /// 开始播放
        /// </summary>
        /// <param name="param"></param>
        public void StartPlay(NotificationData notificationData)
        {
            // Stored so that replay and VideoStart can see which source type is playing.
            this.notificationData = notificationData;
            normalObj.SetActive(true);
            liveObj.SetActive(false);
            isLive = false;
            // Online panorama: the 1080 quality is the default, and the mode starts as 2D on a 360
            // sphere before JudgeVideoViewparam may override each part.
            if (notificationData.Data[0] is PanoramaDetailMoviePageVO)
            {
                _settingButton.gameObject.SetActive(false);
                panoramaDetailMoviePageVO = notificationData.Data[0] as PanoramaDetailMoviePageVO;
                _videoPlayerManager.SetExtraData(panoramaDetailMoviePageVO.dataEx);
                _onlinePanel.gameObject.SetActive(true);
                OLVideoDetail decode = VideoDataUtils.DecodePanoramaDetail(notificationData.Data[0] as PanoramaDetailMoviePageVO);
                decode.isPano = true;
                _videoPlayerManager.DefaultQuality = "1080";
                
                VideoParameter videoParameter = new VideoParameter();
                videoParameter.Video3DType = Video3DType.Video2D;
                videoParameter.VideoModelType = VideoModelType.Mode_Sphere360;
                _videoViewParam = VideoDataUtils.JudgeVideoViewparam(panoramaDetailMoviePageVO.data.video_dimension.ToString(), panoramaDetailMoviePageVO.data.is_panorama.ToString());
                if (_videoViewParam.mVideo3DType.HasValue)
                {
                    videoParameter.Video3DType = _videoViewParam.mVideo3DType.Value;
                }
                if (_videoViewParam._videoModelType.HasValue)
                {
                    videoParameter.VideoModelType = _videoViewParam._videoModelType.Value;
                }
                _playViewDataController.VideoParameter = videoParameter;
                if (!string.IsNullOrEmpty(panoramaDetailMoviePageVO.data.pov_heading))
                {
                    // The heading is negated into angle; for example "45" gives -45, so the meshes
                    // turn 45 degrees the other way. An empty heading keeps the existing angle,
                    // which PreBack resets to 0.
                    angle = -Convert.ToInt32(panoramaDetailMoviePageVO.data.pov_heading);
                }
                // The meshes must be rebuilt for the chosen mode before LoadMovie, so that the
                // player draws onto the new screen meshes.
                JudgeModeType(videoParameter.Video3DType, videoParameter.VideoModelType);
                _videoPlayerManager.LoadMovie(decode);
            }
            else if (notificationData.Data[0] is string)
            {
                _settingButton.gameObject.SetActive(false);
                normalObj.SetActive(false);
                liveObj.SetActive(true);
                isLive = true;
                url = notificationData.Data[0] as string;
                _videoPlayerManager.DefaultQuality = "1080";
                VideoDataUtils.DecodeLiveVO(url, (liveVO) =>
                {
                    OnLiveSteamInfo(VideoDataUtils.DecodeLiveStream(liveVO));
                    detailLivePageVO = liveVO;
                    //视频类型默认为空,服务器如果没有记录 也应为空。 
                    VideoParameter videoParameter = new VideoParameter();
                    _videoViewParam = VideoDataUtils.JudgeVideoViewparam(detailLivePageVO.data.video_dimension.ToString(), detailLivePageVO.data.is_panorama.ToString());
                    if (_videoViewParam.mVideo3DType.HasValue)
                    {
                        videoParameter.Video3DType = _videoViewParam.mVideo3DType.Value;
                    }
                    if (_videoViewParam._videoModelType.HasValue)
                    {
                        videoParameter.VideoModelType = _videoViewParam._videoModelType.Value;
                    }
                    angle = -90;
                    _playViewDataController.VideoParameter = videoParameter;
                    JudgeModeType(videoParameter.Video3DType, videoParameter.VideoModelType);

                    StartLive();
                });
            }
            else
            {
                // Local video: the meshes are straightened first, and a LocalVideoVO passes its
                // play parameters on to the player.
                _settingButton.gameObject.SetActive(true);
                _onlinePanel.gameObject.SetActive(false);
                // Default Play Video
                if (_videoPlayerManager._leftmesh)
                {
                    _videoPlayerManager._leftmesh.transform.localEulerAngles = new Vector3(0, 0, 0);
                }
                if (_videoPlayerManager._rightmesh)
                {
                    _videoPlayerManager._rightmesh.transform.localEulerAngles = new Vector3(0, 0, 0);
                }
                LocalData localData = null;
                if (notificationData.Data[0] is LocalVideoVO)
                {
                    localData = (notificationData.Data[0] as LocalVideoVO).mVideoData;
                    _videoPlayerManager.SetExtraData((notificationData.Data[0] as LocalVideoVO).mPlayParam); 
                }
                else
                {
                    localData = notificationData.Data[0] as LocalData;
                }
                
                VideoParameter videoParameter = new VideoParameter();
                videoParameter.Name = localData.name;
                videoParameter.Video3DType = Video3DType.Video2D;
                videoParameter.VideoModelType = VideoModelType.Mode_Sphere360;
                videoParameter.Url = localData.videoPath;
                var decode = VideoDataUtils.DecodeLocalDetail(localData);
                // An optional second argument supplies the view mode. A VideoParameter already on
                // the data controller takes priority, so a mode set from the settings panel
                // survives a replay; PreBack clears it to null.
                if (notificationData.Data.Length > 1 && notificationData.Data[1] != null)
                {
                    _videoViewParam = notificationData.Data[1] as VideoViewparam;
                    if (_videoViewParam.mVideo3DType.HasValue)
                    {
                        if (_playViewDataController.VideoParameter == null)
                        {
                            videoParameter.Video3DType = _videoViewParam.mVideo3DType.Value;
                        }
                        else
                        {
                            videoParameter.Video3DType = _playViewDataController.VideoParameter.Video3DType;
                        }
                        decode.video3Dtype = videoParameter.Video3DType;

                    }
                    if (_videoViewParam._videoModelType.HasValue)
                    {
                        if (_playViewDataController.VideoParameter == null)
                        {
                            videoParameter.VideoModelType = _videoViewParam._videoModelType.Value;
                        }
                        else
                        {
                            videoParameter.VideoModelType = _playViewDataController.VideoParameter.VideoModelType;
                        }
                        decode.videoModelType = videoParameter.VideoModelType;
                    }
                }
                // An optional third argument hides the local panel and takes the mode from the
                // file's own dimension and panorama fields, unless both are -1.
                if (notificationData.Data.Length > 2 && notificationData.Data[2] != null)
                {
                    _localPanel.gameObject.SetActive(false);
                    if (!(localData.video_dimension == -1 && localData.is_panorama == -1))
                    {
                        _videoViewParam = VideoDataUtils.JudgeVideoViewparam(localData.video_dimension.ToString(), localData.is_panorama.ToString());
                        if (_videoViewParam.mVideo3DType.HasValue)
                        {
                            if (_playViewDataController.VideoParameter == null)
                            {
                                videoParameter.Video3DType = _videoViewParam.mVideo3DType.Value;
                            }
                            else
                            {
                                videoParameter.Video3DType = _playViewDataController.VideoParameter.Video3DType;
                            }
                            decode.video3Dtype = videoParameter.Video3DType;

                        }
                        if (_videoViewParam._videoModelType.HasValue)
                        {
                            if (_playViewDataController.VideoParameter == null)
                            {
                                videoParameter.VideoModelType = _videoViewParam._videoModelType.Value;
                            }
                            else
                            {
                                videoParameter.VideoModelType = _playViewDataController.VideoParameter.VideoModelType;
                            }
                            decode.videoModelType = videoParameter.VideoModelType;
                        }
                    }
                }
                _playViewDataController.VideoParameter = videoParameter;
                // 180 videos use angle -90; with the +90 that JudgeModeType adds for 180 mode, the
                // meshes end at their original yaw.
                if (videoParameter.VideoModelType == VideoModelType.Mode_Sphere180)
                {
                    angle = -90;
                }
                else
                {
                    angle = 0;
                }
               
                JudgeModeType(videoParameter.Video3DType, videoParameter.VideoModelType);
                _videoPlayerManager.LoadLocalMovie(decode);
            }

            // Runs for all three sources right after the load starts, and for live before the
            // async decode has finished.
            lightComponent.SetBrightness();
            _progressBar.CanSeek = true;
        }

        public void StartLive()
        {
            // The player calls OnRequestLiveInfo whenever it needs fresh stream info; the info is
            // fetched by decoding the URL again.
            _videoPlayerManager.LiveInfoCallback = OnRequestLiveInfo;
            _videoPlayerManager.LoadLive();
        }
        private void OnRequestLiveInfo()
        {
            VideoDataUtils.DecodeLiveVO(url, (liveVO) =>
            {
                OnLiveSteamInfo(VideoDataUtils.DecodeLiveStream(liveVO));
            });
        }
        private void OnLiveSteamInfo(LiveSteamInfo info)
        {
            _videoPlayerManager.OnLiveSteamInfo(info);
        }
        private void VideoStart()
        {
            // The HD test only applies to online panoramas playing at 4k quality and to local
            // videos, and only when the device lacks HD ability and 4K has not been locked.
            if ((notificationData.Data[0] is PanoramaDetailMoviePageVO && _videoPlayerManager.GetCurQuality().Equals("4k")) || (notificationData.Data[0] is LocalData) || (notificationData.Data[0] is LocalVideoVO)) {
                if (!PublicService.GetHDAbility() && !_playViewDataController.IsLock4K) {
                    isUpdate4K = true;
                }
            }

            // The total time label and the progress bar scale are both taken from the player's
            // duration.
            _totalTimeText.text = "/" + UtilsTools.FormatLongToTimeStr(_videoPlayerManager.GetDuration());
            _progressBar.TotalTime = _videoPlayerManager.GetDuration();
            if (_playViewDataController.VideoParameter != null)
            {
                // The settings pattern shows the player's actual 3D mode; the model type comes
                // from the player once a VideoParameter exists, and otherwise defaults to a 360
                // sphere.
                pattrenComponent.SetPattern(_videoPlayerManager.Video3dMode,_videoPlayerManager.mModelType);
            }
            else
            {
                pattrenComponent.SetPattern(_videoPlayerManager.Video3dMode, VideoModelType.Mode_Sphere360);
            }
            decodeComponent.SetDecode(_videoPlayerManager.DecodeType);
            // From this point Show can display the controls.
            locked = false;

            // The pause image is only set if the player did not start paused, for example after an
            // earlier pause request.
            if (!_videoPlayerManager.IsPauseState)
            {
                _switchButton.SwitchImage("playerbar_pause");
                _isPlaying = true;
            }
            if (_onlinePanel.gameObject.activeSelf)
            {
                if (isLive)
                {
                    if (_playViewDataController.DetailLivePageVO != null)
                    {
                        _playViewDataController.DetailLivePageVO(detailLivePageVO);
                    }
                }
                else
                {
                    if (_playViewDataController.PanoramaDetailMoviePageVOCallBack != null)
                    {
                        _playViewDataController.PanoramaDetailMoviePageVOCallBack(panoramaDetailMoviePageVO);
                    }
                }

            }
        }
        /// <summary>
        /// Rebuilds the meshes from string codes: "0" gives mono 360; "1" gives 360 with "2" or a
        /// cube with "4"; "2" with "2" gives stereo 360; "3" with "3" gives stereo 180 with black
        /// backing spheres. Anything else falls back to mono 360.
        /// </summary>
        public void JudgeMode(string dimension, string is_Pano = "2")//ffmpeg视频类型2为360
        {
            // The textures are read before CheckIsDestroy so the new meshes keep the current
            // frame; this needs _leftmesh to exist.
            _leftTexture = _videoPlayerManager._leftmesh.GetComponent<MeshRenderer>().material.mainTexture;
            if (_videoPlayerManager._rightmesh) { 
            _rightTexture= _videoPlayerManager._rightmesh.GetComponent<MeshRenderer>().material.mainTexture;
            }
            CheckIsDestroy();
            if (dimension.Equals("0"))
            {
                _videoPlayerManager._leftmesh = CreateSphere(360, false, 0, _leftTexture);
                _videoPlayerManager._leftmesh.layer = LayerMask.NameToLayer("Default");
            }
            else if (dimension.Equals("1"))
            {
                if (is_Pano.Equals("2"))
                {
                    _videoPlayerManager._leftmesh = CreateSphere(360, false, 0, _leftTexture);
                    _videoPlayerManager._leftmesh.layer = LayerMask.NameToLayer("Default");
                }
                else if (is_Pano.Equals("4")) {
                    _videoPlayerManager._leftmesh = CreateCube();
                    _videoPlayerManager._leftmesh.layer = LayerMask.NameToLayer("Default");
                }
            }
            else if (dimension.Equals("2")&&is_Pano.Equals("2"))
            {
                _videoPlayerManager._leftmesh = CreateSphere(360, false, 0, _leftTexture);
                _videoPlayerManager._rightmesh = CreateSphere(360, false, 0, _leftTexture);
                // Stereo pairs go on layer_left and layer_right so that each eye renders only its
                // own mesh.
                _videoPlayerManager._leftmesh.layer = LayerMask.NameToLayer("layer_left");
                _videoPlayerManager._rightmesh.layer = LayerMask.NameToLayer("layer_right");
            }
            else if (dimension.Equals("3") && is_Pano.Equals("3"))
            {
                _videoPlayerManager._leftmesh = CreateSphere(180, false, 0, _leftTexture);
                _videoPlayerManager._rightmesh = CreateSphere(180, false, 0, _leftTexture);
                _leftObj = CreateSphere(180, true, 180,null);
                _rightObj = CreateSphere(180, true, 180, null);
                _videoPlayerManager._leftmesh.layer = LayerMask.NameToLayer("layer_left");
                _videoPlayerManager._rightmesh.layer = LayerMask.NameToLayer("layer_right");
                _leftObj.layer = LayerMask.NameToLayer("layer_left");
                _rightObj.layer = LayerMask.NameToLayer("layer_right");
            }
            else
            {
                _videoPlayerManager._leftmesh = CreateSphere(360, false, 0, _leftTexture);
                _videoPlayerManager._leftmesh.layer = LayerMask.NameToLayer("Default");
            }
            // The player gets the new mesh filters; the right one is null for mono modes, because
            // CheckIsDestroy clears _rightmesh.
            _videoPlayerManager.SetScreenMesh(_videoPlayerManager._leftmesh.GetComponent<MeshFilter>(),_videoPlayerManager._rightmesh==null? null : _videoPlayerManager._rightmesh.GetComponent<MeshFilter>());
           
        }
        public void SetDecode(Video3DType video3DType, VideoModelType videoModelType)
        {

            pattrenComponent.SetPattern(video3DType, videoModelType);
        }
        #region JudgeModeType
        /// <summary>
        /// Rebuilds the display meshes for a model type and 3D type, hands them to the player, then
        /// turns every mesh by angle. 360 and Rect modes and unknown modes build one sphere, or two
        /// for non-2D video, 180 mode builds a stereo pair plus black backing spheres, and Box
        /// builds a cube.
        /// </summary>
        public void JudgeModeType(Video3DType video3DType, VideoModelType videoModelType)
        {
            CheckIsDestroy();
            if (videoModelType.Equals(VideoModelType.Mode_Sphere360) || videoModelType.Equals(VideoModelType.Mode_Rect))
            {
                _videoPlayerManager._leftmesh = CreateSphere(360, false, 0, _leftTexture);
                // The yaw is read back from the new mesh and used as the base that angle is added
                // to below.
                _leftmeshY = _videoPlayerManager._leftmesh.transform.localEulerAngles.y;
                if (!video3DType.Equals(Video3DType.Video2D))
                {
                    _videoPlayerManager._rightmesh = CreateSphere(360, false, 0, _leftTexture);
                    _rightmeshY = _videoPlayerManager._rightmesh.transform.localEulerAngles.y;
                }
            }
            else if (videoModelType.Equals(VideoModelType.Mode_Sphere180))
            {
                _videoPlayerManager._leftmesh = CreateSphere(180, false, 180, _leftTexture);
                _leftmeshY = _videoPlayerManager._leftmesh.transform.localEulerAngles.y;
                _videoPlayerManager._leftmesh.name = "_leftmesh";
                _videoPlayerManager._rightmesh = CreateSphere(180, false, 180, _leftTexture);
                _rightmeshY = _videoPlayerManager._rightmesh.transform.localEulerAngles.y;
                _videoPlayerManager._rightmesh.name = "_rightmesh";
                _leftObj = CreateSphere(180, true, 0, null);
                _rightObj = CreateSphere(180, true, 0, null);
                _leftObjY = _leftObj.transform.localEulerAngles.y;
                _rightObjY= _rightObj.transform.localEulerAngles.y;
                _leftObj.layer = LayerMask.NameToLayer("layer_left");
                _leftObj.name = "_leftObj";
                _rightObj.layer = LayerMask.NameToLayer("layer_right");
                _rightObj.name = "_rightObj";
            }
            else if (videoModelType.Equals(VideoModelType.Mode_Box))
            {
                _videoPlayerManager._leftmesh = CreateCube();
                _leftmeshY = _videoPlayerManager._leftmesh.transform.localEulerAngles.y;
            }
            else {
                _videoPlayerManager._leftmesh = CreateSphere(360, false, 0, _leftTexture);
                _leftmeshY = _videoPlayerManager._leftmesh.transform.localEulerAngles.y;
                if (!video3DType.Equals(Video3DType.Video2D))
                {
                    _videoPlayerManager._rightmesh = CreateSphere(360, false, 0, _leftTexture);
                    _rightmeshY = _videoPlayerManager._rightmesh.transform.localEulerAngles.y;
                }
            }
            _videoPlayerManager.SetScreenMesh(_videoPlayerManager._leftmesh.GetComponent<MeshFilter>(), _videoPlayerManager._rightmesh == null ? null : _videoPlayerManager._rightmesh.GetComponent<MeshFilter>());
            // The player records the model type, and VideoStart later reads it back for the
            // settings pattern.
            _videoPlayerManager.mModelType = videoModelType;

            // Whole rotations are replaced here, including any X tilt that CreateSphere applied
            // through dir. 180 mode adds 90 on top of angle: for example, with angle -90 a mesh
            // ends at its base yaw.
            if (videoModelType.Equals(VideoModelType.Mode_Sphere180))
            {
                if (_videoPlayerManager._leftmesh) {
                    _videoPlayerManager._leftmesh.transform.localEulerAngles = new Vector3(0, _leftmeshY+angle + 90, 0);
                }
                if (_videoPlayerManager._rightmesh)
                {
                    _videoPlayerManager._rightmesh.transform.localEulerAngles = new Vector3(0, _rightmeshY+angle + 90, 0);
                }
                if (_leftObj)
                {
                    _leftObj.transform.localEulerAngles = new Vector3(0, _leftObjY + angle + 90, 0);
                }
                if (_rightObj)
                {
                    _rightObj.transform.localEulerAngles = new Vector3(0, _rightObjY + angle + 90, 0);
                }
            }
            else
            {
                if (_videoPlayerManager._leftmesh)
                {
                    _videoPlayerManager._leftmesh.transform.localEulerAngles = new Vector3(0, _leftmeshY + angle, 0);
                }
                if (_videoPlayerManager._rightmesh)
                {
                    _videoPlayerManager._rightmesh.transform.localEulerAngles = new Vector3(0, _rightmeshY + angle, 0);
                }
                if (_leftObj)
                {
                    _leftObj.transform.localEulerAngles = new Vector3(0, _leftObjY + angle, 0);
                }
                if (_rightObj)
                {
                    _rightObj.transform.localEulerAngles = new Vector3(0, _rightObjY + angle, 0);
                }
            }
        }
        #endregion
        private void InitClickEvent()
        {
            #region VR
            // Closing settings lets the canvas follow the head again.
            _closeSettingViewButton.onClick = () => {
                _settingButton.transform.FindChild("ImageHover").gameObject.SetActive(false);
                _mainCanvas.GetComponent<PanoFollow>().SetEnable(true);
                _panoSettingView.SetActive(false);
            };
            // Opening settings hides the controls, syncs the decode and pattern displays with the
            // player, and freezes the canvas so the panel stays in view.
            _settingButton.onClick = () => {
                _showButton.transform.FindChild("ImageHover").gameObject.SetActive(false);
                _settingButton.transform.FindChild("ImageHover").gameObject.SetActive(true);
                Hide();
                decodeComponent.SetDecode(_videoPlayerManager.DecodeType);
                if (_playViewDataController.VideoParameter != null)
                {
                    pattrenComponent.SetPattern(_videoPlayerManager.Video3dMode, _playViewDataController.VideoParameter.VideoModelType);
                }
                else
                {
                    pattrenComponent.SetPattern(_videoPlayerManager.Video3dMode, VideoModelType.Mode_Sphere360);
                }
                _mainCanvas.GetComponent<PanoFollow>().SetEnable(false);
                _panoSettingView.SetActive(true);
            };
            _refreshButton.onClick = () =>
            {
                OnRequestLiveInfo();
            };
            _backButton.onClick = () =>{
                Back(false);
            };

            _showButton.onClick = () => {
                _showButton.transform.FindChild("ImageHover").gameObject.SetActive(true);
                _settingButton.transform.FindChild("ImageHover").gameObject.SetActive(false);
                _panoSettingView.SetActive(false);
                Show();
            };
            // When gaze leaves the panel, the 3-second auto-hide timer restarts.
            _parentPanel.lostFocus = () => {
                currentTime = 0;
                isUpdate = true;
            };

            //Slider 滑动条
            _progressBar.ChangeProgress = (percent) => {
                _isSeeking = true;
                VideoSeekTo((int)(percent * _videoPlayerManager.GetDuration()));
            };
            //暂停/继续按钮
            _switchButton.onClick = () => {
                if (_isPlaying)
                {
                    _switchButton.SwitchImage("playerbar_play");
                    _videoPlayerManager.Pause();
                }
                else
                {
                    _switchButton.SwitchImage("playerbar_pause");
                    _videoPlayerManager.Continue();
                }
                _isPlaying = !_isPlaying;
            }; 
            #endregion
        }

        public void UpdateVolume() {
           // The volume control is looked up under the panel's AudioButton; nothing happens if it
           // is missing.
           var volumePopView= GetChildWight<VolumePopView>("AudioButton", _parentPanel.transform);
            if (volumePopView != null) volumePopView.FreshImage();
        }

        public void PlayForward() {
            Show();
            // Shows the controls, then passes 5 to the player's Seek, or -5 in PlayBack.
            _videoPlayerManager.Seek(5);
        }

        public void ResetGyro()
        {
            _mainCanvas.transform.position = _canvasPosition;
            _mainCanvas.transform.eulerAngles = _canvasEuler;
        }

        public void CloseSettingView()
        {
            // Also called from outside this view, so PanoFollow is checked first, since it may
            // already have been removed.
            var panoFollow = _mainCanvas.GetComponent<PanoFollow>();
            if (panoFollow)
            {
                panoFollow.SetEnable(true);
            }
            _panoSettingView.SetActive(false);
        }


        public void PlayBack() {
            Show();
            _videoPlayerManager.Seek(-5);
        }

        public void Show()
        {
            // Does nothing until VideoStart has unlocked it.
            if (locked)
            {
                return;
            }
            // Starts the 3-second auto-hide countdown that Update runs.
            currentTime = 0;
            isUpdate = true;
            _allPanel.gameObject.SetActive(true);
            for (int i = 0; i < _parentPanel.items.Count; ++i)
            {
                _parentPanel.items[i].gameObject.SetActive(true);
                if (_parentPanel.items[i].GetComponent<CurvedUI.CurvedUIVertexEffect>())
                {
                    // CurvedUI items are marked dirty after reactivation so they redraw their
                    // curved mesh.
                    _parentPanel.items[i].GetComponent<CurvedUI.CurvedUIVertexEffect>().SetDirty();
                }
            }
            // The show button stops taking raycasts while the panel is up, and the canvas stops
            // following the head so the panel stays where the user looks.
            _showButton.GetComponent<Image>().raycastTarget = false;
            _mainCanvas.GetComponent<PanoFollow>().SetEnable(false);
            CenterCross.Instance.SetVisible(true);
            _settingButton.transform.FindChild("ImageHover").gameObject.SetActive(false);
            _panoSettingView.SetActive(false);
        }

        void Hide()
        {
            // Hiding is skipped while the gaze cursor has the panel or one of its items selected,
            // so the controls stay up while they are in use.
            if (CenterCross.Instance.SelectedNode != null)
            {
                if (CenterCross.Instance.SelectedNode.parentPanel == _parentPanel || CenterCross.Instance.SelectedNode == _parentPanel)
                {
                    return;
                }
            }
            // Checked because PreBack removes PanoFollow with DestroyImmediate before it calls
            // Hide.
            if (_mainCanvas && _mainCanvas.GetComponent<PanoFollow>())
            {
                _mainCanvas.GetComponent<PanoFollow>().SetEnable(true);
            }
            _allPanel.gameObject.SetActive(false);
            for (int i = 0; i < _parentPanel.items.Count; ++i)
            {
                _parentPanel.items[i].gameObject.SetActive(false);
            }
            // Lets the show button take gaze raycasts again, so it can bring the panel back.
            _showButton.GetComponent<Image>().raycastTarget = true;
            _showButton.transform.FindChild("ImageHover").gameObject.SetActive(false);
            
        }

        private void ResetProgress()
        {
            if (_progressBar.Slider != null)
            {
                _progressBar.Slider.value = 0;
            }
        }

        private void Update() {
            if (Input.GetKeyDown(KeyCode.Q)) {
                VideoEnd();
            }
            // The three floating buttons copy the head's X and Z rotation but keep their own Y.
            _showButton.transform.localEulerAngles = new Vector3(alroliaVrHead.transform.localEulerAngles.x, _showButton.transform.localEulerAngles.y, alroliaVrHead.transform.localEulerAngles.z);
            _backButton.transform.localEulerAngles = new Vector3(alroliaVrHead.transform.localEulerAngles.x, _backButton.transform.localEulerAngles.y, alroliaVrHead.transform.localEulerAngles.z);
            _settingButton.transform.localEulerAngles = new Vector3(alroliaVrHead.transform.localEulerAngles.x, _settingButton.transform.localEulerAngles.y, alroliaVrHead.transform.localEulerAngles.z);
            // The auto-hide timer only advances while the video is playing, so a paused video
            // keeps its controls visible.
            if (isUpdate && _videoPlayerManager.IsPlaying()) {
                currentTime += Time.deltaTime;

                if (currentTime > 3) {
                    Hide();
                    currentTime = 0;
                    isUpdate = false;
                }

            }

            if (_videoPlayerManager.IsLoaded() && _videoPlayerManager.IsPlaying())
            {
                // A position of -1 returns from Update early, which also skips the tip, loading
                // and 4K updates for that frame.
                if (_videoPlayerManager.GetCurrentPosition() == -1)
                {
                    return;
                }
                int postion = _videoPlayerManager.GetCurrentPosition();
                _timeStringBuilder = new StringBuilder();
                _timeText.text = UtilsTools.FormatLongToTimeStr(postion);
                if (_videoPlayerManager.GetDuration() > 0)
                {
                    _timeStringBuilder.Append("/");
                    _timeStringBuilder.Append(BFProgressBar.FormatIntToTimeStr(_videoPlayerManager.GetDuration()));
                    _totalTimeText.text = _timeStringBuilder.ToString();
                }
                // While dragging, the slider is left to the user; otherwise it shows the position
                // as a fraction of the duration.
                if (!_isSeeking)
                {
                    _progressBar.Slider.value = postion / (_videoPlayerManager.GetDuration() * 1.0f);
                }
            }
            // The loading speed label refreshes once every m_interval seconds, that is once per
            // second.
            m_tTime -= Time.deltaTime;
            if (m_tTime <= 0)
            {
                m_tTime = m_interval;
                UpdateLoading();
            }
            if (m_TipsType == VideoTipsType.Loading)
            {
                icon.localEulerAngles = new Vector3(icon.localEulerAngles.x, icon.localEulerAngles.y, icon.localEulerAngles.z + 2);
            }
            UpdateTips();

            // Counts only playback that is not loading, not paused and past position 0. After more
            // than 30 seconds it records the HD test, reports it once and stops.
            if (isUpdate4K && !isLoading && !_videoPlayerManager.IsPauseState && _videoPlayerManager.GetCurrentPosition()>0) {
                time4K += Time.deltaTime;
                if (time4K > totalTime4K) {
                    time4K = 0f;

                    PublicService.UpdateHDTestResult();
                    Dictionary<string, string> filed = new Dictionary<string, string>();
                    filed["etype"] = "whitelist";
                    filed["tpos"] = "0";
                    PublicService.ReportMsg(filed);
                    isUpdate4K = false;
                }
            }
        }



        private void VideoSeekTo(int seek)
        {
            _videoPlayerManager.SetSeekPos(seek);
        }

        public void Back(bool isEnd) {
            // Setting isBack before closing makes OnClose skip its own PreBack, so the teardown
            // runs only once.
            isBack = true;
            PreBack(isEnd);
            
            App.UIMgr.CloseView();
            App.Notifier.SendNotification("InputJoystickConnect");
        }
        bool isBack;
        /// <summary>
        /// Undoes everything the playback session set up: the player, the meshes, PanoFollow, the
        /// canvas pose, the menu scene objects, brightness, angle and the stored VideoParameter. It
        /// does nothing while a ConfirmationView object exists, though Back still closes the view.
        /// </summary>
        private void PreBack(bool isEnd) {
            if (GameObject.Find("ConfirmationView"))
            {
                return;
            }
            // Locking 4K here means VideoStart will not start the HD test again until the confirm
            // dialog unlocks it.
            Singleton<PlayViewDataController>.Instance.IsLock4K = true;
            _mainCanvas.GetComponent<PanoFollow>().SetEnable(true);
            _panoSettingView.SetActive(false);
            CheckIsDestroy();
            App.SkinMgr.gameObject.SetActive(true);
            _backButton.fillImage.fillAmount = 0;
            if (CenterCross.Instance.SelectedNode)
            {
                CenterCross.Instance.SelectedNode.isSelected = false;
            }
            ResetProgress();
            _isPlaying = true;
            _isSeeking = false;
            _switchButton.SwitchImage("playerbar_pause");
            _videoPlayerManager.Quit(isEnd);
            definition.GetComponent<DefinitionComponent>().ResetData();
            _buttonPanel.gameObject.SetActive(false);
            // Removed at once instead of at the end of the frame, so Hide below finds no
            // PanoFollow to re-enable, and the next OnOpen adds a fresh one.
            DestroyImmediate(_mainCanvas.GetComponent<PanoFollow>());
            _mainCanvas.transform.position = _canvasPosition;
            _mainCanvas.transform.eulerAngles = _canvasEuler;
            //播放退出 视线复原;

            Hide();
            _settingDataController.SetBrightness(_settingDataController.CurrentBrightness);

            if (_quitButton != null) {
                _quitButton.SetActive(true);
            }
            _resetObject.GetComponent<ResetFollow>().SetTargetDefaultPositionY(-8.6f);
            _particlesObject.SetActive(true);
            angle = 0;
            _progressBar.CanSeek = false;
            CenterCross.Instance.SetVisible(true);
            time4K = 0f;
            // Clearing this lets the next local play take its mode from the request rather than
            // from this session's settings.
            _playViewDataController.VideoParameter = null;
        }

        public override void OnClose()
        {
            // Covers closes that did not come through Back or ChangeCallback, then resets the flag
            // for the next session.
            if (!isBack)
            {
                PreBack(false);
            }
            isBack = false;
            AndroidCallback.Instance.NetworkCallback -= NetworkCallback;
            base.OnClose();
           
        }
        private void NetworkCallback(NetworkType networkType)
        {
            // Network changes only matter for online video; local playback ignores them.
            if (_videoPlayerManager.CurVideoType != OLVideoPlayerManager.VIDEO_TYPE.PlayOLVideo)
            {
                return;
            }

            if (networkType == NetworkType.None)
            {
                // When the network is lost, playback pauses, the notice popup opens and the canvas
                // is frozen. When the popup closes, the canvas follows again only if the control
                // panel is hidden.
                OnPause();
                _netPopupInfo = App.UIMgr.OpenPopup("OnlineDespDetailPopView");
                OnlineDespDetailPopView onlineDespDetailPopView = _netPopupInfo.viewPanel.GetComponent<OnlineDespDetailPopView>();
                onlineDespDetailPopView.Init(); 
                if (_mainCanvas)
                {
                    _mainCanvas.GetComponent<PanoFollow>().SetEnable(false);
                }
                onlineDespDetailPopView.SetParameters(null, "当前无可用网络，请检查你的网络设置!", (p) => {
                    if (_mainCanvas && !_allPanel.gameObject.activeSelf)
                    {
                        _mainCanvas.GetComponent<PanoFollow>().SetEnable(true);
                    }
                }, true);
            }
            else
            {
                if (m_TipsType == VideoTipsType.NoNetwork)
                {
                    ShowTips(VideoTipsType.None);
                }

                // Any connection other than Wi-Fi pauses playback and shows the NoWifi tip, which
                // hides itself after 3 seconds.
                if (networkType != NetworkType.Wifi)
                {
                    ShowTips(VideoTipsType.NoWifi);
                    OnPause();
                }
            }
            // The popup is closed only when Wi-Fi itself comes back; other connection types leave
            // it open.
            if (networkType == NetworkType.Wifi && _netPopupInfo != null)
            {
                App.UIMgr.ClosePopup(_netPopupInfo.viewPanel);
                _netPopupInfo = null;
            }
        }

        private void ChangeCallback()
        {
            // Tears down playback on the data controller's request and marks it done, so OnClose
            // does not repeat it.
            isBack = true;
            PreBack(false);
        }

        public void ResetState()
        {
            // Stops the auto-hide timer so the controls stay up until something restarts it.
            currentTime = 0;
            isUpdate = false;
        }
        #region Common
        /// <summary>
        /// Saves the current textures, then destroys the display meshes and backing spheres. Only
        /// _rightmesh is cleared right away, so mono rebuilds pass a null right mesh.
        /// </summary>
        private void CheckIsDestroy()
        {
            if (_videoPlayerManager._leftmesh)
            {
                _leftTexture = _videoPlayerManager._leftmesh.GetComponent<MeshRenderer>().material.mainTexture;
            }
            if (_videoPlayerManager._rightmesh)
            {
                _rightTexture = _videoPlayerManager._rightmesh.GetComponent<MeshRenderer>().material.mainTexture;
            }
            if (_videoPlayerManager._leftmesh)
            {
                Destroy(_videoPlayerManager._leftmesh);
            }
            if (_videoPlayerManager._rightmesh)
            {
                Destroy(_videoPlayerManager._rightmesh);
                // Cleared at once, so a mono mesh set built in this frame passes no right mesh.
                _videoPlayerManager._rightmesh = null;
            }
            if (_rightObj)
            {
                Destroy(_rightObj);
            }
            if (_leftObj)
            {
                Destroy(_leftObj);
            }
        }
        /// <summary>
        /// Builds a sphere section spanning realAngle degrees, with mesh width 40, under the scene
        /// object. It uses a "video/clip" material with either a black texture or tex, and dir
        /// tilts it around X.
        /// </summary>
        private GameObject CreateSphere(float realAngle,bool isBlack = false,int dir=0,Texture tex=null)
        {
            GameObject sphere = new GameObject();
            SphereMeshCreater meshCreater = sphere.AddComponent<SphereMeshCreater>();
            meshCreater.angle = realAngle;
            meshCreater.widthSize = 40;
            meshCreater.CreateMesh();
            sphere.transform.parent = _sceneObject.transform;
            sphere.transform.localEulerAngles = new Vector3(dir, 0, 0);
            Material material = new Material(Shader.Find("video/clip"));
            if (isBlack)
            {
                material.mainTexture=Texture2D.blackTexture;
            }
            else {
                material.mainTexture = tex;
            }
            sphere.GetComponent<MeshRenderer>().material = material;
            // The negative Y scale flips the mesh upside down, along with shrinking it.
            sphere.transform.localScale = new Vector3(0.009f, -0.009f, 0.009f);

            return sphere;
        }

        /// <summary>
        /// Builds a cube whose faces map regions of the current left texture through CustomUVS,
        /// under the scene object and with a "Custom/Sphere" material.
        /// </summary>
        private GameObject CreateCube() {
            GameObject cube = new GameObject();
            cube.AddComponent<MeshRenderer>();
            cube.AddComponent<MeshFilter>();
            cube.AddComponent<CustomUVS>();
            CustomUVS customUVS = cube.GetComponent<CustomUVS>();
            customUVS.topPoint = new Vector2(2f, 1f);
            customUVS.bottomPoint = new Vector2(0, 0);
            customUVS.leftPoint = new Vector2(1, 1);
            customUVS.rightPoint = new Vector2(0, 1);
            customUVS.frontPoint = new Vector2(1, 0);
            customUVS.backPoint = new Vector2(2, 0);
            cube.transform.parent = _sceneObject.transform;
            Material material = new Material(Shader.Find("Custom/Sphere"));
            material.mainTexture = _leftTexture;
            cube.GetComponent<MeshRenderer>().material = material;
            cube.transform.localScale = new Vector3(1, 1, 1);
            return cube;
        }
        #endregion
        /// <summary>
        /// 开始快进快退
        /// </summary>
        /// <param name="forward">true：快进 false：快退</param>
        public void StartSeek(bool forward)
        {
            // Shows the controls but stops the auto-hide timer for as long as the seek button is
            // held; StopSeek restarts the timer.
            Show();
            ResetState();
            _videoPlayerManager.StartSeekRepick(forward);
        }

        /// <summary>
        /// 快进快退结束
        /// </summary>
        public void StopSeek()
        {
            currentTime = 0;
            isUpdate = true;
            _videoPlayerManager.StopSeekRepick();
        }
        object[] _playArgs;
        /// <summary>
        /// Opens the panorama player for args. Without HD ability the user must confirm first, and
        /// the request is kept in _playArgs for the callback.
        /// </summary>
        public void Show4k(object[] args) {
            _playArgs = args;
            // Without HD ability the user must confirm first, and the request is kept in _playArgs
            // for the callback.
            if (!PublicService.GetHDAbility()) {
                if (!transform.gameObject.activeSelf)
                {
                    // When this view is inactive, the nearest PanoFollow in the parents, including
                    // inactive ones, is frozen while the dialog is up.
                    transform.GetComponentsInParent<PanoFollow>(true)[0].SetEnable(false);
                }
                App.UIMgr.ShowConfirmationOkCancel("提示", "你当前的手机播放高清视频可能会导致黑屏或卡顿，是否强制开启高清播放能力!!", false,
                    BasePopupView.PopupView_Type.OK_CANCEL, "确认", "取消", ConfirmHandleCallBack);
            }
            else {
                App.Notifier.SendNotification("OpenPanoramaVideoPlayView", _playArgs);
            }
        }

        /// <summary>
        /// Unfreezes the canvas frozen by Show4k. OK unlocks 4K and opens the player with the saved
        /// arguments, and cancel leaves through Back(false).
        /// </summary>
        private void ConfirmHandleCallBack(BasePopupView.CALLBACK_BUTTON type, object obj) {
            if (!transform.gameObject.activeSelf)
            {
                transform.GetComponentsInParent<PanoFollow>(true)[0].SetEnable(true);
            }
            if (type == BasePopupView.CALLBACK_BUTTON.OK)
            {
                Singleton<PlayViewDataController>.Instance.IsLock4K = false;
                App.Notifier.SendNotification("OpenPanoramaVideoPlayView", _playArgs);
            }
            else {
                Back(false);
            }
        }
    }
}
