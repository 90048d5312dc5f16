/*
 * Drives video playback on top of VideoPlayerManager for five sources: local files, on-demand
 * videos, on-demand live rooms, and partner-SDK live and on-demand streams. Each Load method sets
 * the play mode and resets first-play and seek state. Online videos then go through PrepareData,
 * the stored history, OnDetailReady and StartPlayVideo to PlayMovie and StartPlay. Live rooms go
 * through OnLiveSteamInfo to PlayLive or a P2P start. Two repeating checks, CheckStuck and
 * CheckLiveStuck, show loading tips or the error window when playback stalls. Quit saves history,
 * reports the end and cancels all repeating invokes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AlvoMex;
using UnityEngine;


/// <summary>
/// The mode set by SetPlayMode decides which branches run in quality changes, seeks, history saving
/// and reporting.
/// </summary>
public class OLVideoPlayerManager : VideoPlayerManager
{
    public enum VIDEO_TYPE
    {
        PlayLocalVideo,//本地播放
        PlayOLVideo,   //点播体系下的视频播放
        playLive, //点播体系下的直播
        partnerLive,//sdk接入的直播
        partnerVideo, //sdk接入的点播
        Destoryed  //已销毁
    }
    /// <summary>
    /// These strings are matched against album HdType values and live QualityList Quality values,
    /// so they must equal what the detail data carries.
    /// </summary>
    public const string LowQuality = "240";
    public const string NormalQuality = "480";
    public const string HighQuality = "720";
    public const string SuperQuality = "1080";
    public const string Quality4K = "4k";
    public bool IsPanoramaPlayer = false;
    /// <summary>
    /// Tried after the current quality and before the other constants in getLiveQualityUrl and
    /// GetCurQuality.
    /// </summary>
    public string DefaultQuality = HighQuality;
    /// <summary>
    /// Never null after SetExtraData; ReportLog and SavePlayHistory read its fields.
    /// </summary>
    public VideoViewparam m_param = VideoViewparam.NoneValue;
    public VIDEO_TYPE CurVideoType { get; protected set; }

    private int _movieId;

    /// <summary>
    /// Static, so one selected set index is shared by every instance of this class. It stays null
    /// until a caller or StartPlayVideo sets it, which is why CurPlaySetIndex falls back to 0.
    /// </summary>
    private static int? _currentSetIndex;

    /// <summary>
    /// True from a Load call until the first OnPlayStart. It gates the one-time start, ready and
    /// error reports.
    /// </summary>
    private bool _isFirstVideo;
    /// <summary>
    /// Time.time of the Load call; ReportLog subtracts it to get the start-up time.
    /// </summary>
    private float _FirstShowTime;

    private float _playStartTime;
    private float _movieTime;
    /// <summary>
    /// Start position in milliseconds handed to StartPlay. UpdateMovieTime measures watched time
    /// from it, and ChangeStatus reseeds _stuckPosition with it.
    /// </summary>
    private int _startPoistion;

    /// <summary>
    /// Time.time of the last change in position or status. Both stuck checks compare against it.
    /// </summary>
    private float _stuckStartTime;
    private int _stuckPosition;
    /// <summary>
    /// Time of the last live stream refresh; CheckLiveStuck refreshes again after 20 seconds.
    /// </summary>
    private float _livePollTime;

    /// <summary>
    /// While true, StartPlayVideo updates state but skips PlayMovie; set by NetWorkStop and cleared
    /// by NetWorkReTry and CheckNetwork.
    /// </summary>
    private bool _NetWorkStop = false;

    /// <summary>
    /// Seconds watched from the start position, as last computed by UpdateMovieTime. It is not
    /// live; it only changes when UpdateMovieTime runs.
    /// </summary>
    public float MovieTime
    {
        get
        {
            return _movieTime;
        }
    }

    //live
    private bool _LiveMode = false;

    public int AudioSteamIndex { get { return _audioSteamIndex; } }
    /// <summary>
    /// Read by ChangeQuality and SavePlayHistory. Nothing shown here sets it true.
    /// </summary>
    private bool _ScanPlayMode = false;
    private OLVideoDetail _detail;
    private LocalVideoDetail _localData;
    /// <summary>
    /// The stream now playing; OnLiveSteamInfo compares incoming info against it to decide whether
    /// to restart.
    /// </summary>
    private LiveSteamInfo _LiveSteam;
    private HistoryData _olHistory = null;
    private HistoryData _localHistory = null;
    private string _currentQuality;

    public System.Action LiveInfoCallback;

    public System.Action<string> ChangeQualityCallback;

    /// <summary>
    /// Slice videos report the slice quality, not the album quality, so history and reports record
    /// what the slice player was asked for.
    /// </summary>
    public string CurQuality
    {
        get
        {
            if (IsPlaySliceVideo)
            {
                return _scliceQuality;
            }
            return _currentQuality;
        }
        set
        {
            _currentQuality = value;
        }
    }

    public int CurPlaySetIndex { get { return _currentSetIndex.HasValue ? _currentSetIndex.Value : 0; } }

    public bool IsPlaySliceVideo;

    private string _scliceQuality;

    #region override

    protected override void Awake()
    {
        base.Awake();
    }

    /// <summary>
    /// Saves an unfinished history entry whenever the app is paused, so the position survives if
    /// the app is killed while in the background.
    /// </summary>
    protected override void OnApplicationPause(bool paused)
    {
        base.OnApplicationPause(paused);
        if (paused)
        {
            SavePlayHistory(false);
        }
    }

    /// <summary>
    /// _LiveMode is true only for the two live types; seek, history and retry logic branch on it or
    /// on CurVideoType.
    /// </summary>
    private void SetPlayMode(VIDEO_TYPE videoType)
    {
        UnityEngine.Debug.Log(">play mode " + videoType);
        CurVideoType = videoType;
        _LiveMode = (videoType == VIDEO_TYPE.partnerLive || videoType == VIDEO_TYPE.playLive);
    }

    /// <summary>
    /// On the first start of a load, records the start time used by the end report and sends the
    /// start report. A slice video re-applies its stored slice quality, because the player has just
    /// started.
    /// </summary>
    protected override void OnPlayStart()
    {
        OnUpdateSubtitleTextCallBack(string.Empty);
        base.OnPlayStart();
        if (_isFirstVideo)
        {
            _isFirstVideo = false;
            _playStartTime = Time.time;
            ReportLog((int)LogType.eVVStart);
        }
        if (IsPlaySliceVideo)
        {
            ChangeQuality(_scliceQuality);
        }

    }

    /// <summary>
    /// Code 10200 opens the error window in both live and on-demand mode. A failure before the
    /// first start is also reported as an error and resets the start time. The base handler runs
    /// last.
    /// </summary>
    protected override void PlayFailed(int code)
    {
        if (code == 10200)
        {
            if (_LiveMode)
            {
                ShowErrorWindow();
            }
            else
            {
                ShowErrorWindow();
            }
        }

        if (_isFirstVideo)
        {
            _playStartTime = Time.time;
            ReportLog((int)LogType.eVVError);
        }

        base.PlayFailed(code);
    }


    protected override void OnFirstFrameTime(int time)
    {
        ReportStartFrame(time);
    }

    #endregion


    #region 外部可见

    /// <summary>
    /// Replacing null with NoneValue lets later reads of m_param fields skip null checks.
    /// </summary>
    public void SetExtraData(VideoViewparam data)
    {
        if (data == null)
        {
            m_param = VideoViewparam.NoneValue;
        }
        else
        {
            m_param = data;
        }

    }

    /// <summary>
    /// 播放三方直播视频
    /// </summary>
    public void LoadPartnerLive(LiveSteamInfo steam)
    {
        // SetPlayMode must run before OnLiveSteamInfo, which returns early unless live mode is
        // set.
        _movieId = steam.RoomId;
        SetPlayMode(VIDEO_TYPE.partnerLive);
        AlvoMex.IP2PServices.Instance.P2PInit();

        _CurrentSeekPos = 0;

        _isFirstVideo = true;
        _FirstShowTime = Time.time;

        CheckNetwork();

        // Polls once per second from now on; Quit cancels it through CancelInvoke.
        InvokeRepeating("CheckLiveStuck", 0, 1f);

        _livePollTime = Time.time;

        // Clearing the previous stream makes OnLiveSteamInfo treat this one as new and start it
        // even if the room and URL are the same.
        _LiveSteam = null;
        OnLiveSteamInfo(steam);
    }
    /// <summary>
    /// 播放三方点播视频
    /// </summary>
    public void LoadPartnerVideo(OLVideoDetail detail)
    {
        SetPlayMode(VIDEO_TYPE.partnerVideo);
        _movieId = detail.Id;

        _CurrentSeekPos = 0;
        _isFirstVideo = true;
        _FirstShowTime = Time.time;
        _olHistory = null;
        _LocalPause = false;
        // Set index 0 is passed explicitly, so stored history for another set is discarded in
        // OnHistoryReady and playback starts at set 0.
        PrepareData(detail.Id, detail, 0);
    }

    /// <summary>
    /// 播放点播视频
    /// </summary>
    public void LoadMovie(OLVideoDetail detail, int? setIndex = null)
    {
        SetPlayMode(VIDEO_TYPE.PlayOLVideo);
        IsPlaySliceVideo = false;
        _CurrentSeekPos = 0;
        _isFirstVideo = true;
        _FirstShowTime = Time.time;
        // Cleared so that OnDetailReady or GetCurQuality picks the quality from history or from
        // the default fallback chain.
        _currentQuality = string.Empty;
        _LocalPause = false;
        PrepareData(detail.Id, detail, setIndex);
    }

    /// <summary>
    /// 播放本地视频
    /// </summary>
    public void LoadLocalMovie(LocalVideoDetail localData)
    {
        SetPlayMode(VIDEO_TYPE.PlayLocalVideo);
        // Reset before OnLocalHistory, which takes the stored audio track when a history entry
        // exists.
        _audioSteamIndex = -1;
        _CurrentSeekPos = 0;
        _localData = localData;
        _isFirstVideo = true;
        _FirstShowTime = Time.time;
        _LocalPause = false;
        OnLocalHistory(Services.HistoryService.ReadLocalHistoryByName(_localData.videoPath));
        ReportLog((int)LogType.eLocalStart);
    }

    /// <summary>
    /// 播放直播视频
    /// </summary>
    public void LoadLive()
    {
        SetPlayMode(VIDEO_TYPE.playLive);
        IsPlaySliceVideo = false;
        // A forced refresh drops the current stream and asks LiveInfoCallback for new info;
        // playback starts when that info reaches OnLiveSteamInfo.
        LiveRefreshSteam(true);
        _CurrentSeekPos = 0;

        _isFirstVideo = true;
        _FirstShowTime = Time.time;

        CheckNetwork();

        InvokeRepeating("CheckLiveStuck", 0, 1f);
        _livePollTime = Time.time;
    }

    #endregion

    #region OL播放准备相关

    /// <summary>
    /// Reads the online history synchronously, and OnHistoryReady continues straight into
    /// OnDetailReady when a detail is present. CheckStuck then starts on a one-second cycle.
    /// </summary>
    private void PrepareData(int movieId, OLVideoDetail detail, int? setIndex)
    {
        ChangeStatus(VideoPlayStatus.LoadingDetail);
        _movieId = movieId;
        _detail = detail;
        _currentSetIndex = setIndex;

        CheckNetwork();

        OnHistoryReady(Services.HistoryService.ReadOnlineHistoryById(_movieId.ToString()));


        InvokeRepeating("CheckStuck", 0, 1);
    }

   
    /// <summary>
    /// With no network at all it shows the error window; any other type goes through
    /// OnNetworkStatusChanged, which pauses on non-Wifi networks.
    /// </summary>
    private void CheckNetwork()
    {
        _NetWorkStop = false;

        var networkStatus = Services.PublicService.GetNetworkType();
        if (networkStatus == NetworkType.None)
        {
            ShowErrorWindow();
        }
        else
        {
            OnNetworkStatusChanged(networkStatus);
        }
    }

    #endregion

    #region 新直播

    /// <summary>
    /// Picks a stream URL by quality in this order: current, DefaultQuality, 720, 1080, 4k, 480.
    /// The 240 quality is taken only when it is the current or default quality. Example: current
    /// empty, default 720, list holding only 480 and 240 gives the 480 URL. Returns null for a null
    /// stream or no match.
    /// </summary>
    private string getLiveQualityUrl(LiveSteamInfo steam)
    {
        if (steam == null)
        {
            return null;
        }
        var liveVideo = steam.QualityList.FirstOrDefault(p => p.Quality == _currentQuality);
        if (liveVideo==null)
        {
            liveVideo = steam.QualityList.FirstOrDefault(p => p.Quality == DefaultQuality);
        }

        if (liveVideo == null)
        {
            liveVideo = steam.QualityList.FirstOrDefault(p => p.Quality == HighQuality);
        }

        if (liveVideo == null)
        {
            liveVideo = steam.QualityList.FirstOrDefault(p => p.Quality == OLVideoPlayerManager.SuperQuality);
        }
        if (liveVideo == null)
        {
            liveVideo = steam.QualityList.FirstOrDefault(p => p.Quality == OLVideoPlayerManager.Quality4K);
        }
        if (liveVideo == null)
        {
            liveVideo = steam.QualityList.FirstOrDefault(p => p.Quality == NormalQuality);
        }

        if (liveVideo == null)
        {
            return null;
        }
        return liveVideo.SteamUrl;
    }

    /// <summary>
    /// Acts only in playLive and partnerLive mode. A null stream, RoomStatus 2 or higher, or no
    /// usable URL ends playback with a tip.
    /// </summary>
    public void OnLiveSteamInfo(LiveSteamInfo steam)
    {
        if (!_LiveMode)
        {
            return;
        }
        // The URL is computed before the null check because getLiveQualityUrl returns null for a
        // null stream, and the condition below handles either.
        var currenturl = getLiveQualityUrl(steam);
        if (steam == null || steam.RoomStatus >= 2 || string.IsNullOrEmpty(currenturl))
        {
            OnLiveRoomErrorExit();
            return;
        }
        var lasturl = getLiveQualityUrl(_LiveSteam);
        // Restarts only when there was no stream, the room changed, or the chosen URL changed. A
        // repeat of the same info during polling leaves playback running.
        if (_LiveSteam == null || steam.RoomId != _LiveSteam.RoomId || !lasturl.Equals(currenturl))
        {
            _LiveSteam = steam;
            // RTMP URLs play directly, HLS URLs get the m3u8live: prefix, and anything else goes
            // through the P2P service.
            if (currenturl.StartsWith("rtmp://"))
            {
                PlayLive(currenturl);
            }
            else if (currenturl.EndsWith(".m3u8"))
            {
                PlayLive("m3u8live:" + currenturl);
            }
            else
            {
                var ret = IP2PServices.Instance.P2PStartPlay(currenturl);
                // Return codes below zero are logged, except -100.
                if (ret < 0 && ret != -100)
                {
                    Debug.Log(">p2p error flag : " + ret);
                }
            }
        }
    }

    /// <summary>
    /// Pauses and shows the live-stream error tip; it does not call Quit.
    /// </summary>
    private void OnLiveRoomErrorExit()
    {
        Pause(false);
        if (ShowTipsCallback != null)
        {
            ShowTipsCallback.Invoke(VideoTipsType.LiveSteamError, null);
        }
    }

    /// <summary>
    /// Resumes local playback from history unless the last session reached the end. Example:
    /// playDuration 3600000 equal to totalDuration 3600000 restarts at 0. A stored playType or 3D
    /// type above 0 overrides the defaults.
    /// </summary>
    private void OnLocalHistory(HistoryData history)
    {
        int pos = 0;
        _localHistory = history;
        BraneTroType type = BraneTroType.GPU_PLUS_PLAYER;
        Video3DType video3D = _localData.video3Dtype;

        if (history != null)
        {
            if (history.playDuration == history.totalDuration)
            {
                pos = 0;
            }
            else
            {
                pos = history.playDuration;
            }

            if (history.playType > 0)
            {
                type = (BraneTroType)history.playType;
            }
            if (history.video3dType > 0)
            {
                video3D = VideoDataUtils.HistoryTo3DType(history.video3dType);
            }

            _audioSteamIndex = history.audioTrack;
        }

        // Sources of the Scoket type always use the CPU player, even if history stored another
        // decoder.
        if (_localData.sourceType == (int)DorvaRo.LocalVideoSouceType.Scoket)
        {
            type = BraneTroType.CPU_PLAYER;
        }

        StartPlay(type,_localData.videoPath, video3D, pos);
    }

    /// <summary>
    /// Does nothing while the GameObject is inactive in the hierarchy.
    /// </summary>
    private void OnHistoryReady(HistoryData onlineVideoPlayHistory)
    {
        if (!gameObject.activeInHierarchy)
        {
            return;
        }
        _olHistory = onlineVideoPlayHistory;
        if (_olHistory != null || _detail != null)
        {
            ResetReportStatus();
        }
        // 用户指定 ，清空
        if (_olHistory != null)
        {
            // An explicit set index that differs from the history's last set drops the history, so
            // neither its position nor its quality is reused.
            if (_currentSetIndex.HasValue )
            {
                var setIndex = _currentSetIndex.Value;
                if (setIndex != _olHistory.lastSetIndex || _currentSetIndex == null)
                {
                    _olHistory = null;
                }
            }
        }

        if (_detail == null)
        {
            return;
        }

        OnDetailReady(_detail);
    }

    /// <summary>
    /// Ignores a detail whose Id differs from the movie being loaded, so a late reply for an
    /// earlier movie cannot start it.
    /// </summary>
    public void OnDetailReady(OLVideoDetail onlineVideoDetail)
    {
        if (onlineVideoDetail == null)
        {
            ChangeStatus(VideoPlayStatus.LoadDetailFailed);
            ShowErrorWindow();
            return;
        }

        if (this._movieId != onlineVideoDetail.Id)
        {
            return;
        }

        _detail = onlineVideoDetail;
        // Fills gaps in album episode lists before any set index is looked up.
        CleanUpAlbums();

        int setIndex = 0;
        int startTime = 0;

        if (_olHistory != null)
        {
            // Devices without HD ability keep the default quality for panorama videos; all others
            // restore the quality saved in history.
            if (!Services.PublicService.GetHDAbility())
            {
                if (onlineVideoDetail.isPano)
                {
                    //全景机器默认不播放4k视频
                }
                else
                {
                    _currentQuality = _olHistory.videoClarity;
                }
            }
            else
            {
                _currentQuality = _olHistory.videoClarity;
            }
            // With an explicit set, history gives a resume position only for the same unfinished
            // set. Without one, an unfinished history resumes where it stopped, and a finished one
            // moves to the next set.
            if (_currentSetIndex.HasValue)
            {
                setIndex = _currentSetIndex.Value;
                if (_olHistory.playDuration == _olHistory.totalDuration)
                {
                    startTime = 0;
                }
                else if (setIndex == _olHistory.lastSetIndex)
                {
                    startTime = _olHistory.playDuration;
                }
                else
                {
                    startTime = 0;
                }
            }
            else
            {
                if (_olHistory.playDuration == _olHistory.totalDuration)
                {
                    //看下一集
                    if (_olHistory.lastSetIndex + 1 < _detail.TotalSet)
                    {
                        setIndex = _olHistory.lastSetIndex + 1;
                        startTime = 0;
                    }
                    else
                    {
                        setIndex = 0;
                        startTime = 0;
                    }
                }
                else
                {
                    //继续看
                    setIndex = _olHistory.lastSetIndex;
                    startTime = _olHistory.playDuration;
                }
            }

            UnityEngine.Debug.Log(">> ready to > " + setIndex + " > " + startTime);
        }
        else
        {
            if (_currentSetIndex.HasValue)
            {
                setIndex = _currentSetIndex.Value;
            }
            else
            {
                setIndex = 0;
            }
        }
        ChangeStatus(VideoPlayStatus.HistoryReady);

        StartPlayVideo(setIndex, startTime);
        // IsPlaySliceVideo was just set by StartPlayVideo from the chosen entry, so the slice
        // quality is picked after the call.
        if (IsPlaySliceVideo)
        {
            if (_olHistory != null && !string.IsNullOrEmpty(_olHistory.videoClarity))
            {
                _scliceQuality = _olHistory.videoClarity;
            }
            else
            {
                _scliceQuality = VideoDataUtils.GetQualityStr(VideoQuality.QAuto);
            }
        }
    }

    /// <summary>
    /// 数据校准
    /// </summary>
    private void CleanUpAlbums()
    {
        var lowAlbum = _detail.Albums.FirstOrDefault(p => p.HdType == LowQuality);
        var HighAlbum = _detail.Albums.FirstOrDefault(p => p.HdType == HighQuality);
        var normalAlbum = _detail.Albums.FirstOrDefault(p => p.HdType == NormalQuality);
        var superAlbum = _detail.Albums.FirstOrDefault(p => p.HdType == SuperQuality);
        var quality4k = _detail.Albums.FirstOrDefault(p => p.HdType == Quality4K);

        //补集
        for (int i = 0; i < _detail.Albums.Count; i++)
        {
            var album = _detail.Albums[i];
            for (int setIndex = 0; setIndex < _detail.TotalSet; setIndex++)
            {
                // An album already long enough for this index is left as is.
                if (album.VideoDatas.Count > setIndex)
                {
                    continue;
                }
                if (HighAlbum != null && HighAlbum.VideoDatas.Count > setIndex)
                {
                    album.VideoDatas.Add(HighAlbum.VideoDatas[setIndex]);
                }
                else if (normalAlbum != null && normalAlbum.VideoDatas.Count > setIndex)
                {
                    album.VideoDatas.Add(normalAlbum.VideoDatas[setIndex]);
                }
                else if (superAlbum != null && superAlbum.VideoDatas.Count > setIndex)
                {
                    album.VideoDatas.Add(superAlbum.VideoDatas[setIndex]);
                }
                else if (quality4k != null && quality4k.VideoDatas.Count > setIndex)
                {
                    album.VideoDatas.Add(quality4k.VideoDatas[setIndex]);
                }
                else if (lowAlbum != null && lowAlbum.VideoDatas.Count > setIndex)
                {
                    album.VideoDatas.Add(lowAlbum.VideoDatas[setIndex]);
                }
            }
        }
    }

    private void ResetReportStatus()
    {

    }

    //直播
    private void PlayLive(string url)
    {
        UnityEngine.Debug.Log(">Live Play " + url + " . " + LiveMode);
        Video3DType video3D = _LiveSteam.Is3D;
        if (video3D != Video3DType.None && CurVideoType == VIDEO_TYPE.partnerLive)
        {
            video3D = Video3DType.VideoLR3DNoZoom;
        }
        StartPlay(BraneTroType.GPU_PLUS_PLAYER, url, video3D, 0);
    }

    /// <summary>
    /// A forced refresh clears _LiveSteam, so the next OnLiveSteamInfo restarts playback even if
    /// the URL is unchanged. A polling refresh keeps it, so an identical reply is ignored.
    /// </summary>
    public void LiveRefreshSteam(bool force)
    {
        if (force)
        {
            _LiveSteam = null;
            ChangeStatus(VideoPlayStatus.LoadingDetail);

        }

        if (LiveInfoCallback != null)
        {
            LiveInfoCallback.Invoke();
        }
    }

    /// <summary>
    /// State 2 is the only success state. Playback and the error window are moved onto the main
    /// thread because this callback may come from another thread.
    /// </summary>
    private void OnP2PState(int state, string url)
    {
        if (state != 2)
        {
            UnityEngine.Debug.Log(">p2p P2PStart error: " + state);
            Loom.QueueOnMainThread(() =>
            {
                ShowErrorWindow();
            });
            return;
        }
        UnityEngine.Debug.Log(">p2p state ============= " + url);
        Loom.QueueOnMainThread(() =>
        {
            if (_LiveMode)
            {
                PlayLive(url);
            }
            else
            {
                PlayMovie(url);
            }
        });
    }

    /// <summary>
    /// Once per second while live. During Playing, a position change clears the loading tip, and
    /// the stream is refreshed every 20 seconds. During Preparing or LoadingDetail, 60 seconds
    /// without a status change opens the error window, which then repeats every 60 seconds.
    /// </summary>
    private void CheckLiveStuck()
    {
        var now = Time.time;
        if (_status == VideoPlayStatus.Playing)
        {
            var curpos = GetCurrentPosition();
            if (curpos != _stuckPosition)
            {
                _stuckPosition = curpos;
                _stuckStartTime = now;
                ShowLoadingTip(false);
            }
            if (now - _livePollTime > 20)
            {
                _livePollTime = Time.time;
                LiveRefreshSteam(false);
            }

        }
        else if (_status == VideoPlayStatus.Preparing || _status == VideoPlayStatus.LoadingDetail)
        {
            if (Time.time - _stuckStartTime > 60)
            {
                ShowErrorWindow();
                _stuckStartTime = Time.time;
                UnityEngine.Debug.Log(">> CheckStuck  Preparing");
            }
        }
    }

    #endregion

    #region 选集

    /// <summary>
    /// Returns the current quality only when it names an existing album. Otherwise it tries
    /// DefaultQuality, 720, 1080, 480, 4k and then the first album. With no detail it returns 720.
    /// </summary>
    public string GetCurQuality()
    {
        if (string.IsNullOrEmpty(_currentQuality) || _detail == null || _detail.Albums.Exists(p => p.HdType == _currentQuality) == false)
        {
            if (_detail == null)
            {
                return HighQuality;
            }
            var target = _detail.Albums.FirstOrDefault(p => p.HdType == DefaultQuality);
            if (target == null)
            {
                target = _detail.Albums.FirstOrDefault(p => p.HdType == HighQuality);
            }
            if (target == null)
            {
                target = _detail.Albums.FirstOrDefault(p => p.HdType == SuperQuality);
            }
            if (target == null)
            {
                target = _detail.Albums.FirstOrDefault(p => p.HdType == NormalQuality);
            }
            if (target == null)
            {
                target = _detail.Albums.FirstOrDefault(p => p.HdType == Quality4K);
            }
            if (target == null)
            {
                target = _detail.Albums[0];
            }
            return target.HdType;
        }
        return _currentQuality;
    }

    /// <summary>
    /// Quality defaults through GetCurQuality. An out-of-range set index is clamped to 0. The
    /// status moves to Preparing before any early return, so CheckStuck can time out a request that
    /// never plays.
    /// </summary>
    private void StartPlayVideo(int setIndex, int startTime, string quality = null)
    {
        if (_detail == null)
        {
            return;
        }
        if (quality == null)
        {
            quality = GetCurQuality();
        }
        ChangeStatus(VideoPlayStatus.Preparing);

        // Stored before PlayMovie, which reads it as the start position.
        _startPoistion = startTime;
        var TargetAlbum = _detail.Albums.FirstOrDefault(p => p.HdType == quality);
        if (TargetAlbum == null)
        {
            return;
        }
        // Only a quality that has an album is kept as current.
        this._currentQuality = quality;
        if (setIndex < 0 || setIndex >= TargetAlbum.VideoDatas.Count)
        {
            setIndex = 0;
        }
        _currentSetIndex = setIndex;
        VideosData videoData = TargetAlbum.VideoDatas[setIndex];
        IsPlaySliceVideo = videoData.IsSlice;
        var url = videoData.PlayUrl;
        if (string.IsNullOrEmpty(url))
        {
            UnityEngine.Debug.LogError("cur quality " + quality + " play url is null !");
            return;
        }
        UnityEngine.Debug.Log(string.Format(">>>start play:{0},{1},{2},{3},{4}", url, setIndex, startTime, quality, IsPlaySliceVideo));
        // Set index, quality and slice flag are already updated, so a later retry replays this
        // choice.
        if (_NetWorkStop)
        {
            return;
        }
        PlayMovie(url);

        if (_isFirstVideo)
        {
            ReportLog((int)LogType.eVVReady);
        }
    }

    /// <summary>
    ///  play a player
    /// </summary>
    public void PlayMovie(string url)
    {
        var video3D = _detail.video3DType;
        if (video3D != Video3DType.None && CurVideoType == VIDEO_TYPE.partnerVideo)
        {
            video3D = Video3DType.VideoLR3DNoZoom;
        }

        BraneTroType type = BraneTroType.GPU_PLUS_PLAYER;
        if (!url.StartsWith("qstp://") && url.EndsWith(".mp4"))
        {
            type = BraneTroType.GPU_PLAYER;
        }
        if (url.EndsWith(".m3u8"))
        {
            url = "m3u8:" + url;
        }
        //video start
        StartPlay(type, url, video3D, _startPoistion);
    }
    /// <summary>
    /// Converts milliseconds into seconds watched since the start position. Example: position 95000
    /// and start 5000 give 90.
    /// </summary>
    private void UpdateMovieTime()
    {
        _movieTime = (GetCurrentPosition() - _startPoistion) / 1000f;
    }

    /// <summary>
    /// Records watched time for the old set, then starts the new one at 0 with the current quality.
    /// StartPlayVideo clamps an invalid index to 0.
    /// </summary>
    public void ChangeSet(int setIndex)
    {
        UnityEngine.Debug.Log(">>>ChangeSet: " + setIndex);
        UpdateMovieTime();
        StartPlayVideo(setIndex, 0, _currentQuality);
    }

    /// <summary>
    /// Only local playback asks the current player; every other mode returns null.
    /// </summary>
    public override string GetVideoDetialInfo()
    {
        if (CurVideoType == VIDEO_TYPE.PlayLocalVideo)
        {
            if (_playerManager != null && _playerManager.GetCurPlayer() != null)
            {
                return _playerManager.GetCurPlayer().GetVideoDetialInfo();
            }
        }
        return null;
    }

    /// <summary>
    /// The index is stored only when a player exists, so SavePlayHistory saves the track that was
    /// applied.
    /// </summary>
    public override void SetAudioStream(int index)
    {
        if (CurVideoType == VIDEO_TYPE.PlayLocalVideo)
        {
            if (_playerManager != null && _playerManager.GetCurPlayer() != null)
            {
                _audioSteamIndex = index;
                _playerManager.GetCurPlayer().SetAudioStream(index);
            }
        }
    }

    public override int[] GetSliceQualitys()
    {
        if (IsPlaySliceVideo == false)
        {
            return null;
        }
        return base.GetSliceQualitys();
    }

    public override void SetSliceQuality(int quality)
    {
        if (IsPlaySliceVideo == false)
        {
            return;
        }
        base.SetSliceQuality(quality);
    }

    /// <summary>
    /// Quality enums that map to an empty string are ignored.
    /// </summary>
    public void ChangeQuality(VideoQuality quality)
    {
        var qulitystring = VideoDataUtils.GetQualityStr(quality);
        if (string.IsNullOrEmpty(qulitystring))
        {
            return;
        }
        ChangeQuality(qulitystring);
    }

    /// <summary>
    /// Local videos ignore quality changes. On-demand live swaps the stream URL, slice videos
    /// switch the slice bitrate, and other online videos restart the current set at the current
    /// position in the new album.
    /// </summary>
    public void ChangeQuality(string quality)
    {
        if (CurVideoType == VIDEO_TYPE.PlayLocalVideo)
        {
            return;
        }
        if (CurVideoType == VIDEO_TYPE.playLive)
        {
            _currentQuality = quality;
            if (_LiveSteam == null)
            {
                return;
            }
            // Clearing _LiveSteam before re-feeding the same info forces OnLiveSteamInfo to pick
            // the URL for the new quality and restart.
            LiveSteamInfo temp = _LiveSteam;
            _LiveSteam = null;
            OnLiveSteamInfo(temp);
            if (ChangeQualityCallback != null)
            {
                ChangeQualityCallback.Invoke(quality);
            }
            return;
        }

        if (IsPlaySliceVideo)
        {
            _scliceQuality = quality;
        }

        if (IsPlaySliceVideo)
        {
            _currentQuality = quality;
            int[] sliceBits = null;

            sliceBits = GetSliceQualitys();

            // A result of 0 or below maps to -1 for SetSliceQuality.
            var bits = VideoDataUtils.ParseSliceBits(sliceBits, quality);
            if (bits <= 0)
            { 
                SetSliceQuality(-1);
            }
            else
            {
                SetSliceQuality(bits);
            }

            if (ChangeQualityCallback != null)
            {
                ChangeQualityCallback.Invoke(quality);
            }
            return;
        }

        if (_detail == null)
        {
            return;
        }
        // An online video with no album for the requested quality keeps playing unchanged.
        var album = _detail.Albums.FirstOrDefault(p => p.HdType == quality);
        if (!IsPlaySliceVideo && album == null)
        {
            return;
        }
        UpdateMovieTime();
        int pos = GetCurrentPosition();

        // In scan mode the change is logged and no restart happens.
        if (_ScanPlayMode)
        {
            UnityEngine.Debug.LogWarning(">scan change" + quality);
            return;
        }
        StartPlayVideo(_currentSetIndex.Value, pos, quality);
        if (ChangeQualityCallback != null)
        {
            ChangeQualityCallback.Invoke(quality);
        }
    }

    #endregion

    #region 扫描

    /// <summary>
    /// Replaces the detail only for the current movie, then restarts the current set at the current
    /// position with the current or fallback quality.
    /// </summary>
    private void OnScaneInfo(OLVideoDetail onlineVideoDetail)
    {
        UnityEngine.Debug.LogWarning(">scan Info" + onlineVideoDetail.Id);
        if (this._movieId != onlineVideoDetail.Id)
        {
            return;
        }
        _detail = onlineVideoDetail;
        UpdateMovieTime();

        int pos = GetCurrentPosition();
        StartPlayVideo(_currentSetIndex.Value, pos);
    }

    #endregion

    /// <summary>
    /// Runs every second for on-demand playback. While Playing with no position change, the loading
    /// tip shows after 1 second and the error window after 60, repeating every 60. Preparing or
    /// LoadingDetail without a status change for 90 seconds opens the error window.
    /// </summary>
    private void CheckStuck()
    {
        if (_status == VideoPlayStatus.Playing)
        {
            int curpos = GetCurrentPosition();
            if (curpos != _stuckPosition)
            {
                _stuckPosition = curpos;
                _stuckStartTime = Time.time;
                ShowLoadingTip(false);
            }
            else
            {
                if (Time.time - _stuckStartTime > 1)
                {
                    ShowLoadingTip(true);
                }
                if (Time.time - _stuckStartTime > 60)
                {
                    ShowErrorWindow();
                    _stuckStartTime = Time.time;
                    UnityEngine.Debug.Log(">> CheckStuck");
                }
            }
        }
        else if (_status == VideoPlayStatus.Preparing || _status == VideoPlayStatus.LoadingDetail)
        {
            if (Time.time - _stuckStartTime > 90)
            {
                ShowErrorWindow();
                _stuckStartTime = Time.time;
                UnityEngine.Debug.Log(">> CheckStuck  Preparing");
            }
        }
    }

    /// <summary>
    /// Writes local or online history. Nothing is written in scan mode, without a player manager,
    /// for on-demand live, at zero duration, or, unless ignoreTime is set, before 1000 ms of
    /// position. isEnd stores the full duration as the play position, which later loads read as
    /// finished.
    /// </summary>
    public void SavePlayHistory(bool isEnd, bool ignoreTime = false)
    {
        if (_ScanPlayMode || _playerManager == null || CurVideoType == VIDEO_TYPE.playLive)
        {
            return;
        }
        int curDuration = GetDuration();
        if (curDuration == 0)
        {
            return;
        }
        var curpos = GetCurrentPosition();
        UnityEngine.Debug.Log(" >>> Save == " + curpos);
        if (!ignoreTime)
        {
            if (curpos < 1000)
            {
                return;
            }
        }
        if (CurVideoType==VIDEO_TYPE.PlayLocalVideo)
        {
            if (_localData == null)
            {
                return;
            }

            if (_localHistory == null)
            {
                _localHistory = new HistoryData(0);
                _localHistory.videoTitle = _localData.name;
                _localHistory.videoPlayUrl = _localData.videoPath;
            }

            // The stored decoder and 3D type are what OnLocalHistory reads back on the next load.
            _localHistory.videoType = (int)mModelType;
            _localHistory.playType = (int)DecodeType;
            _localHistory.totalDuration = curDuration;
            _localHistory.playDuration = isEnd ? curDuration : curpos;

            _localHistory.video3dType = VideoDataUtils.ToHistory3DType(_video3D);
            _localHistory.audioTrack = _audioSteamIndex; 

            Services.HistoryService.WriteLocalHistory(_localHistory);
        }
        else
        {
            if (_detail == null)
            {
                return;
            }

            if (_olHistory == null)
            {
                _olHistory = new HistoryData(1);
                _olHistory.videoId = _detail.Id.ToString();
                _olHistory.videoTitle = _detail.Name;
                _olHistory.videoImg = _detail.hpic;
            }
            // Falls back to the first album when the current quality has none; in that case the
            // entry is written only for slice videos.
            var album = _detail.Albums.FirstOrDefault(p => p.HdType == _currentQuality);
            if (album == null)
            {
                album = _detail.Albums[0];
                if (!IsPlaySliceVideo || album == null)
                {
                    return;
                }
            }
            _olHistory.videoType = (int)mModelType;
            _olHistory.totalDuration = curDuration;
            _olHistory.videoSet = album.SetCount;
            _olHistory.video3dType = VideoDataUtils.ToHistory3DType(_detail.video3DType);

            // CurQuality gives the slice quality for slice videos, which OnDetailReady restores
            // into _scliceQuality.
            _olHistory.videoClarity = CurQuality;
            // Only Mode_Rect is saved as ORDINARY; every other model type is saved as PANORAMA.
            _olHistory.resType = (mModelType == VideoModelType.Mode_Rect) ? (int)HistoryResType.ORDINARY : (int)HistoryResType.PANORAMA;
            _olHistory.detailUrl = m_param.detailUrl;
           

            if (isEnd)
            {
                _olHistory.playDuration = _olHistory.totalDuration;
            }
            else
            {
                _olHistory.playDuration = curpos;
            }
            if (_currentSetIndex.Value < 0 || _currentSetIndex.Value > album.VideoDatas.Count)
            {
                _olHistory.lastSetIndex = 0;
            }
            else
            {
                _olHistory.lastSetIndex = _currentSetIndex.Value;

                var index = _olHistory.lastSetIndex;
                if (index >= 0 && index < album.VideoDatas.Count)
                {
                    _olHistory.videoPlayUrl = album.VideoDatas[index].PlayUrl;
                }
            }
            _olHistory.playFinished = isEnd ? 1 : 0;

            Services.HistoryService.WriteOnlineHistroy(_olHistory);
        }
    }

    #region report

    //first frame
    private void ReportStartFrame(int time)
    {
        if (CurVideoType == VIDEO_TYPE.PlayLocalVideo || _detail == null)
        {
            return;
        }

        var param = new Dictionary<string, string>();
        param["etype"] = "vv";
        param["pagetype"] = "ol_conn";

        param["roundid"] = m_roundId.ToString();
        param["is_slice"] = IsPlaySliceVideo ? "1" : "0";
        if (!IsPlaySliceVideo)
        {
            param["clarity"] = CurQuality;

        }
        param["conntime"] = time.ToString();
        param["title"] = _detail.Name;
        string movieidKey = "movieid";
        string typeidKey = "movietypeid";
        if (_detail.isPano)
        {
            movieidKey = "videoid";
            typeidKey = "typeid";
        }
        param[movieidKey] =_detail.Id.ToString();
        if (!string.IsNullOrEmpty(_detail.MovieTypeId))
        {
            param[typeidKey] =_detail.MovieTypeId;
        }
        Services.PublicService.ReportMsg(param);
    }

    //buff时长
    private void ReportBuff(int time)
    {
        if (CurVideoType == VIDEO_TYPE.PlayLocalVideo || _detail == null)
        {
            return;
        }

        var param = new Dictionary<string, string>();
        param["etype"] = "vv";
        param["pagetype"] = "ol_buf";

        param["roundid"] = m_roundId.ToString();
        if (!IsPlaySliceVideo)
        {
            param["clarity"] = CurQuality;

        }
        param["buftime"] = time.ToString();
        param["vvtime"] = (GetCurrentPosition() / 1000).ToString();

        param["title"] = _detail.Name;
        string movieidKey = "movieid";
        string typeidKey = "movietypeid";
        if (_detail.isPano)
        {
            movieidKey = "videoid";
            typeidKey = "typeid";
        }
        param[movieidKey] = _detail.Id.ToString();
        if (!string.IsNullOrEmpty(_detail.MovieTypeId))
        {
            param[typeidKey] = _detail.MovieTypeId;
        }
        Services.PublicService.ReportMsg(param);
    }
    /// <summary>
    /// Fields common to every type are filled first. Start reports carry milliseconds since the
    /// Load call, and end reports carry milliseconds since the first play start.
    /// </summary>
    private void ReportLog(int type)
    {
        var param = new Dictionary<string, string>();
        param["etype"] = "vv";
        param["vvtype"] = type.ToString();
        param["tpos"] = m_param.mTpos.ToString();
		param["pagetype"] = m_param.pageType;
        param["is_ol"] = CurVideoType == VIDEO_TYPE.PlayLocalVideo ? "0" : "1";

        param["roundid"] = m_roundId.ToString();//唯一id
        param["is_slice"] = IsPlaySliceVideo ? "1" : "0";//是不是切片
        if (type == (int)LogType.eVVStart)
        {
            int ltime = (int)((Time.time - _FirstShowTime) * 1000);
            param["ltime"] = ltime.ToString();//启动耗时
        }
        else if (type == (int)LogType.eVVEnd)
        {
            int utime = (int)((Time.time - _playStartTime) * 1000);
            param["utime3"] = utime.ToString();//观看时长
        }

        // Local reports without local data and on-demand reports without a detail are dropped.
        // Other online types are sent without title or ids.
        if (CurVideoType == VIDEO_TYPE.PlayLocalVideo)
        {
            if (_localData == null)
            {
                return;
            }
            param["title"] = _localData.name;
            param["filepath"] = _localData.videoPath;
            var duration = GetDuration();
            if (duration > 0)
            {
                // Divides milliseconds by 60000; example: 5400000 becomes 90.
                var seconds = duration / 60000f;
                param["filetime"] = seconds.ToString();
            }
        }
        else if (CurVideoType == VIDEO_TYPE.PlayOLVideo)
        {
            if (_detail == null)
            {
                return;
            }
            param["title"] = _detail.Name;
            string movieidKey = "movieid";
            string typeidKey = "movietypeid";
            if (_detail.isPano)
            {
                movieidKey = "videoid";
                typeidKey = "typeid";
            }
            param[movieidKey] = _detail.Id.ToString();
            if (!string.IsNullOrEmpty(_detail.MovieTypeId))
            {
                param[typeidKey] = _detail.MovieTypeId;
            }
        }
        Services.PublicService.ReportMsg(param);
    }

    #endregion

    #region event

    /// <summary>
    /// Local playback quits at the end. Online playback saves a finished entry, then moves to the
    /// next set or quits after the last. Example: set 1 of TotalSet 3 moves to set 2; set 2 quits.
    /// </summary>
    protected override void OnPlayEnd()
    {
        OnUpdateSubtitleTextCallBack(string.Empty);
        Debug.LogWarning("OnPlayEnd");
        ChangeStatus(VideoPlayStatus.End);
        UpdateMovieTime();

        if (CurVideoType == VIDEO_TYPE.PlayLocalVideo)
        {
            Quit(true);
            if (VideoEndCallback != null)
            {
                VideoEndCallback.Invoke();
            }
        }
        else
        {
            SavePlayHistory(true);
            UnityEngine.Debug.Log(">>>OnPlayEnd " + _currentSetIndex.Value + " / " + _detail.TotalSet);
            if (_currentSetIndex.Value < _detail.TotalSet - 1)
            {
                // The set change is queued to the main thread through Loom.
                Loom.QueueOnMainThread(() =>
                {
                    ChangeSet(_currentSetIndex.Value + 1);
                });
            }
            else
            {
                Quit(true);
                if (VideoEndCallback != null)
                {
                    VideoEndCallback.Invoke();
                }
            }
        }
        
    }

    /// <summary>
    /// None and Wifi leave playback alone; CheckNetwork already handles None. Any other network
    /// type pauses and shows the no-Wifi tip.
    /// </summary>
    public void OnNetworkStatusChanged(NetworkType networkStatus)
    {
        Debug.Log(string.Format("net work changed:{0}----------", networkStatus));
        switch (networkStatus)
        {
            case NetworkType.None:
            case NetworkType.Wifi:
                // on wifi
                break;
            default:
                // on generic network
                Pause(false);
                ShowNetworkTipWindow();
                break;
        }
    }

    /// <summary>
    /// Runs once per session, because the mode becomes Destoryed at the end and a second call
    /// returns early. CancelInvoke stops both stuck checks and seek repeat. History and the end
    /// report run before base.Quit while CurVideoType still names the real source.
    /// </summary>
    public override void Quit(bool isEnd)
    {
        if (CurVideoType == VIDEO_TYPE.Destoryed)
        {
            return;
        }
        StopSeekRepick();
        CancelInvoke();
        UpdateMovieTime();
        SavePlayHistory(isEnd);
        ReportLog((int)LogType.eVVEnd);
        base.Quit(isEnd);
        SetPlayMode(VIDEO_TYPE.Destoryed);
        IsPlaySliceVideo = false;
    }

    protected override void OnContinueCallback()
    {
        base.OnContinueCallback();
        if (_LiveMode)
        {
            LiveRefreshSteam(true);
        }
    }

    protected override void OnPauseCallback()
    {
        base.OnPauseCallback();

    }

    /// <summary>
    /// On-demand live ignores seeks; partner live does not return early here.
    /// </summary>
    public override void SetSeekPos(int pos)
    {
        if (CurVideoType == VIDEO_TYPE.playLive)
        {
            return;
        }
        base.SetSeekPos(pos);
    }

    public override void Seek(float sec)
    {
        UnityEngine.Debug.Log(">> Seek: " + sec);

        if (CurVideoType == VIDEO_TYPE.playLive)
        {
            return;
        }
        base.Seek(sec);
    }

    /// <summary>
    /// Calls SeekRepick at once and then every half second until StopSeekRepick or Quit.
    /// </summary>
    public void StartSeekRepick(bool forward)
    {
        mSeekReTime = 0;
        mSeekTime = forward ? 5f : -5f;

        InvokeRepeating("SeekRepick", 0, 0.5f);
    }


    public void StopSeekRepick()
    {
        CancelInvoke("SeekRepick");
        mSeekTime = 0;
    }

    private int mSeekReTime;
    private float mSeekTime;

    /// <summary>
    /// Steps stay at plus or minus 5 seconds for calls 0 to 5, then grow by 1.5 on every even call
    /// from 6. Example: 5 for six calls, 7.5 on calls 6 and 7, 11.25 on calls 8 and 9.
    /// </summary>
    private void SeekRepick()
    {
        if (mSeekReTime >= 6 && mSeekReTime % 2 == 0)
        {
            mSeekTime *= 1.5f;
        }
        Seek(mSeekTime);

        mSeekReTime++;
    }

    // event handle
    private void RetryCallback()
    {
        UnityEngine.Debug.Log(">> retry: " + _status);
        if (_LiveMode)
        {
            LiveRefreshSteam(true);
            return;
        }
        switch (_status)
        {
            case VideoPlayStatus.LoadDetailFailed:
                ChangeStatus(VideoPlayStatus.LoadingDetail);
                break;
            case VideoPlayStatus.Preparing:
            case VideoPlayStatus.Playing:
            case VideoPlayStatus.Failed:
            case VideoPlayStatus.Paused:
                if (_detail == null)
                {
                    UnityEngine.Debug.Log(">> retry: none detail");
                    ChangeStatus(VideoPlayStatus.LoadingDetail);
                    return;
                }
                if (_playerManager.IsPlaying())
                {
                    StartPlayVideo(_currentSetIndex.Value, GetCurrentPosition(), _currentQuality);
                }
                else
                {
                    StartPlayVideo(_currentSetIndex.Value, 0, _currentQuality);
                }

                break;
        }
    }

    /// <summary>
    /// Moves one set forward or back; StartPlayVideo clamps the result, so going back from set 0
    /// replays set 0.
    /// </summary>
    private void ChangeSetCallback(bool next)
    {
        int index;
        if (next)
        {
            index = _currentSetIndex.Value + 1;
        }
        else
        {
            index = _currentSetIndex.Value - 1;
        }
        ChangeSetCallback(index);
    }

    /// <summary>
    /// Saves history after the change, so the entry records the new set at its current position.
    /// </summary>
    private void ChangeSetCallback(int setIndex)
    {
        ChangeSet(setIndex);
        SavePlayHistory(false);

    }

    //错误视频类型
    private void ShowErrorWindow()
    {
        UnityEngine.Debug.Log(">>> ShowErrorWindow ");
        Pause(false);

        if (CurVideoType != VIDEO_TYPE.PlayLocalVideo)
        {
            if (ShowTipsCallback != null)
            {
                ShowTipsCallback.Invoke(VideoTipsType.NoNetwork,null);
            }
        }
    }

    /// <summary>
    /// Hides the loading tip before showing the no-Wifi tip; local playback gets no tip.
    /// </summary>
    private void ShowNetworkTipWindow()
    {
        ShowLoadingTip(false);

        if (CurVideoType != VIDEO_TYPE.PlayLocalVideo)
        {
            if (ShowTipsCallback != null)
            {
                ShowTipsCallback.Invoke(VideoTipsType.NoWifi,null);
            }
        }

    }

    /// <summary>
    /// Pauses and blocks StartPlayVideo from starting playback until NetWorkReTry.
    /// </summary>
    private void NetWorkStop()
    {
        Pause(false);
        _NetWorkStop = true;
    }

    /// <summary>
    /// Without a detail, it drops back to LoadingDetail instead of starting playback.
    /// </summary>
    private void NetWorkReTry()
    {
        _NetWorkStop = false;

        Continue(false);

        if (_detail == null)
        {
            UnityEngine.Debug.Log(">> network retry: none detail");
            ChangeStatus(VideoPlayStatus.LoadingDetail);
            return;
        }
        if (_playerManager.IsPlaying())
        {
            StartPlayVideo(_currentSetIndex.Value, GetCurrentPosition(), _currentQuality);
        }
        else
        {
            StartPlayVideo(_currentSetIndex.Value, 0, _currentQuality);
        }
    }



#endregion

    /// <summary>
    /// Every status change restarts the stall timer and reseeds the last position, so both stuck
    /// checks measure time from the latest change.
    /// </summary>
    protected override void ChangeStatus(VideoPlayStatus status)
    {
        UnityEngine.Debug.Log(" player status: >" + status);
        base.ChangeStatus(status);

        _stuckPosition = _startPoistion;
        _stuckStartTime = Time.time;

        switch (status)
        {
            case VideoPlayStatus.None:
                {
                    ShowLoadingTip(false);
                    UpdateMovieTime();

                    break;
                }
            case VideoPlayStatus.Start:
                {
                    _movieTime = 0;
                    ShowLoadingTip(true);
                }
                break;

            case VideoPlayStatus.HistoryReady:
                break;
            case VideoPlayStatus.LoadingDetail:
                ShowLoadingTip(true);
                break;
            case VideoPlayStatus.LoadDetailFailed:
                ShowLoadingTip(false);
                break;
            case VideoPlayStatus.Preparing:
                ShowLoadingTip(true);
                break;
            case VideoPlayStatus.Playing:
                ShowLoadingTip(false);
                break;
            case VideoPlayStatus.Failed:
                ShowLoadingTip(false);
                break;
            case VideoPlayStatus.Paused:
                ShowLoadingTip(false);
                break;
            case VideoPlayStatus.End:
                ShowLoadingTip(false);
                break;


        }
    }

    /// <summary>
    /// Buffering start records real time and shows the loading tip; buffering end reports the
    /// elapsed time rounded up to whole milliseconds. Example: 0.2504 s becomes 251.
    /// </summary>
    protected override void OnInfoCallBack(int what,object extra)
    {
        base.OnInfoCallBack(what,extra);
        switch (what)
        {
            case (int)SDKConsts.PlayerMessage.MEDIA_INFO_BUFFERING_START:
            case (int)SDKConsts.PlayerMessage.MEDIA_INFO_HTTP_BUFFERING_START:
                {
                    ShowLoadingTip(true);
                    _bbufTime = Time.realtimeSinceStartup;
                    break;
                }

            case (int)SDKConsts.PlayerMessage.MEDIA_INFO_BUFFERING_END:
            case (int)SDKConsts.PlayerMessage.MEDIA_INFO_HTTP_BUFFERING_END:
                {     
                    int bbufDurtion = Mathf.CeilToInt((Time.realtimeSinceStartup - _bbufTime) * 1000);
                    ReportBuff(bbufDurtion);

                    ShowLoadingTip(false);
                    break;
                }
                
        }  
    }

    /// <summary>
    /// Holds Time.realtimeSinceStartup from the last buffering start message.
    /// </summary>
    private float _bbufTime = 0;

    /// <summary>
    /// While _LocalPause is set, every request becomes a hide, so no loading spinner shows over a
    /// paused video.
    /// </summary>
    private void ShowLoadingTip(bool show)
    {
        if (_LocalPause)
        {
            show = false;
        }

        if (ShowTipsCallback != null)
        {
            ShowTipsCallback.Invoke(show?VideoTipsType.ShowLoading:VideoTipsType.HideLoading,null);
        }
    }
}
