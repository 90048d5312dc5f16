/*
 * Wraps BraneTroManager playback for one scene. InitMediaController builds a screen from the
 * configured meshes and registers handlers for player events. StartPlay stops the old playback,
 * then plays the new URL with a fresh random round id. Player events come back through those
 * handlers, which defer work via Loom.QueueOnMainThread, raise the public Action callbacks and
 * update _status through ChangeStatus. m_tarSeekPos holds a pending position that
 * GetCurrentPosition reports until playback resumes or a seek completes. GPU decode errors restart
 * playback with CPU decoding at the last known position. A background renderer's color is also
 * faded between brightness levels.
 */
using UnityEngine;
using System;
using System.Collections;
using Mogo.Util;
using AlvoMex;
using DorvaRo;
using System.Collections.Generic;

public class VideoPlayerManager : MonoBehaviour {
	/// <summary>
	/// Length in seconds of one background fade; each frame adds deltaTime / 1.3 to the lerp
	/// percentage.
	/// </summary>
	private const float SwitchDruration = 1.3f;
	public enum BrightnessType
	{
		None,
		White,
		Gray,
		Black,
	}
	public BraneTroType DecodeType { get; protected set; }

    public VideoModelType mModelType = VideoModelType.Mode_Rect;   // 新版全景视频的类型

    protected BraneTroManager _playerManager;
	protected BFScreenManager _screenManager;
	protected IBFScreen _curScreen;
	
	public GameObject _leftmesh;
	public GameObject _rightmesh;
	/// <summary>
	/// Changed only through ChangeStatus, so ChangeStatusCallback sees every change.
	/// </summary>
	protected VideoPlayStatus _status;
	protected string _playUrl;
	protected string _title;
	protected string _quality;
	protected Video3DType _video3D;
	public Video3DType Video3dMode { get { return _video3D; } }
	
	protected int _startTime = 0;
	
	//是否软解
	public bool IsSoftPlay { get { return DecodeType == BraneTroType.CPU_PLAYER; } }

	public bool IsPauseState { get { return _LocalPause; } }
	
	private string _SubTitleText;

	//情景剧模式,不需要播放控制UI
	[HideInInspector]
	public bool LiveMode = false;

	#region CALL_BACK
	
	public Action PauseCallback;
	public Action ContinueCallback;

	public Action<int, System.Object> VideoInfoCallback;
	public Action<int> VideoErrorCallback;
	public Action VideoEndCallback;
	public Action VideoStartCallback;
	public Action VideoSeekEndCallback;
	public Action<VideoPlayStatus> ChangeStatusCallback;
	public Action<bool> QuitCallBack;
	public Action<VideoTipsType, string> ShowTipsCallback;
	public Action<string> SubtitleTextCallback;
	public Action SubtitleInitCallback;
	public Action PreparedCallback;
	#endregion
	protected int _CurrentSeekPos;
	protected int _Duration;
	protected bool _IsBlueToothContent;

	/// <summary>
	/// Requested pause state. OnPlayStart pauses again if it is set, and OnSeekComplate calls
	/// Continue if it is still set when a seek finishes.
	/// </summary>
	protected bool _LocalPause;
	/// <summary>
	/// -1 means no pending seek; any other value is returned by GetCurrentPosition instead of the
	/// player's position.
	/// </summary>
	private int m_tarSeekPos;
    // 目标切换位置
    private int m_tarSwitchPos;

	//字幕
	protected int m_curSubtitleIndex = 0;

	//音轨
	protected int _audioSteamIndex;
	
	//画面背景渐变
	protected int m_roundId = 0;                             // round ID
	protected BrightnessType m_LastBrightnessType;

    // 当前使用剖分模式
    public int CurSliceQuality;

	private  bool _isDark;                                  // the flag of the state
	private  float _theaterModeLerpPercentage;              // percentage for effect
	public MeshRenderer BackgroundRenderer;                 // plane
	public Texture2D[] m_TheatreTextures;                   // delegate texture
	private Color m_Begincolor = Color.white;
	private Color m_EndColor = Color.black;
	public  bool IsAnimatingBackground { get; private set; }
	// flag of the state

	bool isSuccess = true;
	protected virtual void Awake()
	{
		 // InitMediaController fetches the same singleton again, so Quit can null it safely.
		 _playerManager = BraneTroManager.Instance; 
	}

	private bool isManual = false;
	private int m_curScreenAngle=0;




	//===========================================
	// background effect
	//-------------------------------------------
	void Update()
	{
		UpdateSceneBrightness();
	}

	//播放器进入后台，会继续播放
	protected virtual void OnApplicationPause(bool paused)
	{
		// Only entering the background is handled; coming back does not resume playback.
		if (paused)
		{
			Pause();
		}
	}


	public virtual void Init()
	{
		// With this set, the first frame pauses playback (see OnPlayStart) until Continue;
		// StartPlay clears it again.
		_LocalPause = true;
		InitMediaController();
	}
	
	public virtual void Quit(bool isEnd)
	{
		// Forced, so the background turns white at once instead of fading.
		SwitchSceneBrightness(BrightnessType.White, true);

		if (QuitCallBack != null)
			QuitCallBack(isEnd);
		isManual = false;
		if (_playerManager != null)
		{
			// The position is saved before stopping, since stopping unloads the player.
			_CurrentSeekPos = GetCurrentPosition();
			StopPlayer();
			 
			_playerManager = null;
		}
		if (_screenManager != null)
		{
			// Clearing _screenManager makes the next StartPlay call InitMediaController, which
			// fetches both singletons again.
			DestroyImmediate(_screenManager.gameObject);
			_screenManager = null;
		}
	}

	IEnumerator DelayQuit(bool isEnd)
	{
		yield return 0;
		if (QuitCallBack != null)
			QuitCallBack(isEnd);
		isManual = false;
	}

	private void OnFirstVideoFrame()
	{

	}
	
	private void OnSubtitleCallBack ()
	{
		
		BraneTroCommon.Log( "OnSubtitleCallBack" );

		if( _playerManager != null )
		{
			_playerManager.InitSubTitle();	
		}
		
		List<SubTitleUtils.SubTitleData> subTitleList = SubTitleUtils.Instance.GetSubTitleList();
		// With more than one entry, selects entry 1, or the earlier chosen index if it is not 0;
		// with fewer entries the index is left unchanged.
		if( subTitleList.Count  > 1 )
		{
			int index = 1;	
			if (m_curSubtitleIndex != 0)
			{
				index = m_curSubtitleIndex;
			}
			SetSubtitleIndex( index );
		}
		
		if( SubtitleInitCallback != null )
		{
			SubtitleInitCallback();
		}
	}

	
	public int GetSubtitleNum()
	{
		List<SubTitleUtils.SubTitleData> subTitleList = SubTitleUtils.Instance.GetSubTitleList();
		return subTitleList.Count;
	}
	public int GetSubtitleIndex()
	{
		return m_curSubtitleIndex;
	}
	public void SetSubtitleIndex(int index)
	{
		m_curSubtitleIndex = index;
		
		if (_playerManager != null)
		{
			_playerManager.SetSubTitleIndex(index);
		}
	}
	
	
	
	protected void OnUpdateSubtitleTextCallBack (string text)
	{	
		// Stored and forwarded inside the queued action, so listeners get the text when Loom runs
		// the queue.
		Loom.QueueOnMainThread(() => {
			_SubTitleText = text;
			if (SubtitleTextCallback != null)
				SubtitleTextCallback(_SubTitleText);	
		});
	}

	protected virtual void OnContinueCallback()
	{
		Loom.QueueOnMainThread(() => {
			if (ContinueCallback != null)
				ContinueCallback();
			ChangeStatus(VideoPlayStatus.Playing);
		});
	}

	protected virtual void OnPauseCallback()
	{
		
		Loom.QueueOnMainThread(() => {
			if (PauseCallback != null) {
				PauseCallback ();
			}
			ChangeStatus (VideoPlayStatus.Paused);
		});
	}

	protected virtual void OnPlayStart()
	{
		//如果是播放多段视频后会从新播放需初始化
		m_tarSeekPos = -1;
        m_tarSwitchPos = -1;
		
		// Listeners see Start and then Playing.
		ChangeStatus(VideoPlayStatus.Start);
		ChangeStatus(VideoPlayStatus.Playing);
		isSuccess = true;

		Loom.QueueOnMainThread(() => {

			if (VideoStartCallback != null) {

				VideoStartCallback ();
			}
			// A pause requested before the first frame is applied now.
			if (_LocalPause) {
				Pause ();
			}
		});

	}



	protected virtual void OnPlayEnd()
	{
		Loom.QueueOnMainThread(() => {
			OnUpdateSubtitleTextCallBack (string.Empty);
			Debug.LogWarning("OnPlayEnd");
			ChangeStatus(VideoPlayStatus.End);
			if (VideoEndCallback != null)
				VideoEndCallback();
		});

	}

	protected virtual void OnPlayError(int code)
	{
		// Codes 0, -38 and 100 are ignored completely.
		if (code == 0 || code == -38 || code == 100)
		{
			return;
		}

		Loom.QueueOnMainThread(() => {
			
			//硬解解码失败后自动切换到传统解码模式
			if (DecodeType == BraneTroType.GPU_PLUS_PLAYER

			    || DecodeType == BraneTroType.GPU_PLAYER)
			{
				SwitchPlayer(BraneTroType.CPU_PLAYER);
			} else {
				PlayFailed (code);
			}
			
			return;
		});
	}
	
    public virtual int[] GetSliceQualitys()
    {
		// Returns null before playback has started or when there is no player manager.
		if (!IsStarted ()) {
			return null;
		}

		if (_playerManager == null) {
			return null;
		}

		return _playerManager.GetSliceQualitys ();
    }
    public virtual void SetSliceQuality(int quality)
    {
        if (!IsStarted())
        {
            return;
        }

		CurSliceQuality = quality;

		if (_playerManager != null)
		{
            _playerManager.SetSliceQuality(quality);
		}
    }

	public virtual string GetVideoDetialInfo()
	{
		if(_playerManager != null && _playerManager.GetCurPlayer()!= null)
			return _playerManager.GetCurPlayer().GetVideoDetialInfo();
		return null;
	}
	public virtual void SetAudioStream(int index)
	{
		if(_playerManager != null && _playerManager.GetCurPlayer()!= null)
		{
			_audioSteamIndex = index;
			_playerManager.GetCurPlayer().SetAudioStream(index);
		}
	}

	public virtual void setHeadPosition3DAudio(float[] head_pose)
	{
		if (_playerManager != null) {
			IBPlayer player = _playerManager.GetCurPlayer ();
			if (player != null) {
				player.setHeadPosition3DAudio(head_pose);
			}	
		}
	}
	
	//切换播放器
	public void SwitchPlayer(BraneTroType type)
	{
		if (type == DecodeType)
		{
			return;
		}
		
		cleanSubTitle();
		DecodeType = type;
		if( _playerManager )
		{
			// If the player reports 0 or less, the earlier switch target is reused. For example,
			// StartPlay at 30000 followed by a GPU error before any position gives a CPU restart
			// at 30000.
			int timepos = _playerManager.GetSeekPosition();
			if (timepos <= 0 && m_tarSwitchPos > 0)
			{
				timepos = m_tarSwitchPos;
			}
			else
			{
				m_tarSwitchPos = timepos;
			}
			
			// Restarts with round id 0, not the StartPlay round id.
			_playerManager.Play(type, _playUrl, timepos, 0);
		}
		OnUpdateSubtitleTextCallBack( string.Empty );
		
	}

	void cleanSubTitle()
	{
		List<SubTitleUtils.SubTitleData> subTitleList = SubTitleUtils.Instance.GetSubTitleList();
		if (subTitleList == null)
		{
			return;
		}
		// Keeps only the first subtitle entry, then queues SubtitleInitCallback so listeners
		// rebuild their lists.
		while(subTitleList.Count  > 1)
		{
			subTitleList.RemoveAt(1);
			
		}
		Loom.QueueOnMainThread(() => {
			if( SubtitleInitCallback != null )
			{
				SubtitleInitCallback();
			}
		});
	}

	protected virtual void PlayFailed(int code)
	{
		ChangeStatus(VideoPlayStatus.Failed);
		
		if (VideoErrorCallback != null)
			VideoErrorCallback(code);

        StopPlayer();
	}

	protected virtual void OnFirstFrameTime(int time)
	{
	}



	private void OnSeekComplate()
	{
		Loom.QueueOnMainThread(() => {
			
			m_tarSeekPos = -1;
			if (VideoSeekEndCallback != null)
				VideoSeekEndCallback();
			if (_LocalPause)
				Continue();
		});


	}

	protected virtual void OnInfoCallBack(int what, System.Object extra)
	{
		Loom.QueueOnMainThread(() => {
			
			if (VideoInfoCallback != null)
				VideoInfoCallback(what, extra);
		});
	}


	//=================================================
	//			 external control API list
	//--------------------------------------------------


	public void Pause(bool checkStatu = false)
	{
		if( _playerManager != null )
		{
			// The position is frozen so GetCurrentPosition stays steady while paused.
			m_tarSeekPos = _playerManager.GetSeekPosition();
			_playerManager.Pause();	
		}
		_LocalPause = true;
		
		// PauseCallback fires only when the status leaves Playing.
		if (_status == VideoPlayStatus.Playing)
		{	
			OnPauseCallback();
		}
			
	}

	public void Continue(bool checkStatu = false)
	{
		// Expects _playerManager to be set. Clearing the pending target makes GetCurrentPosition
		// read the player again.
		_playerManager.Resume();
		_LocalPause = false;
		m_tarSeekPos=-1;
		
		if (_status == VideoPlayStatus.Paused)
		{
			OnContinueCallback();
		}
			
	}
	
	public bool IsPlaying()
	{
		// Start counts as playing; IsStarted also accepts Paused.
		if (_status == VideoPlayStatus.Playing || _status == VideoPlayStatus.Start)
			return true;
		return false;
	}
	
	public bool IsStarted()
	{
		if (_status == VideoPlayStatus.Paused || _status == VideoPlayStatus.Playing || _status == VideoPlayStatus.Start)
			return true;
		return false;
	}
	
	public bool IsLoaded() {
		if (_playerManager == null) {
			return false;
		}
		
		return _playerManager.IsLoaded ();
	}

	public void StartPlay(BraneTroType decodeType, string strUrl, Video3DType video3D, int startTime)
	{
		// Order: status Preparing, subtitles cleared, state reset, screen created if needed,
		// screen mode set, then the old playback is stopped and unloaded before the new Play.
		_CurrentSeekPos = startTime;
		ChangeStatus(VideoPlayStatus.Preparing);

		cleanSubTitle();
		DecodeType = decodeType;
		_playUrl = strUrl;
		_startTime = startTime;
		_LocalPause = false;
		m_tarSeekPos = -1;
        // Start time is the fallback position for a later decoder switch.
        m_tarSwitchPos = _startTime;

        if (_screenManager == null)
        {
			InitMediaController ();
        }

		SetScreenMode (video3D);

		System.Random ran = new System.Random ();
		// Next(min, max) never returns Int32.MaxValue.
		m_roundId = ran.Next (Int32.MinValue, Int32.MaxValue);
		_playerManager.Stop ();
		_playerManager.UnLoad ();
		_playerManager.Play (decodeType, strUrl, startTime, m_roundId);

		if (PreparedCallback != null)
			PreparedCallback();
	}
	
	private void InitMediaController()
	{
		if (_screenManager != null)
		{
			return;
		}
		_playerManager = BraneTroManager.Instance;
		_screenManager = BFScreenManager.Instance;

		MeshFilter meshL = _leftmesh.GetComponent<MeshFilter>();
		MeshFilter meshR = null;
		if (_rightmesh != null)
		{
			meshR = _rightmesh.GetComponent<MeshFilter>();
		}

		SphereMeshCreater sphereMakera = _leftmesh.GetComponent<SphereMeshCreater>();
		CustomUVS customUVS = _leftmesh.GetComponent<CustomUVS>();
		// A SphereMeshCreater or CustomUVS on the left mesh selects a panorama screen. Two mesh
		// filters select a common 2D screen; otherwise a raw-image screen uses the objects
		// themselves.
		if( sphereMakera != null || customUVS != null )
		{
			_curScreen = _screenManager.CreateScreen( typeof( BFScreenPanomara ) );				
			_curScreen.SetScreenMesh(meshL, meshR);
		}
		else if( meshL != null && meshR != null )
		{
			_curScreen = _screenManager.CreateScreen( typeof(BFScreenCommon) );
			_curScreen.SetScreenMesh(meshL, meshR);
			_curScreen.SetPlayMode(Video3DType.Video2D);
		}
		else
		{
			_curScreen = _screenManager.CreateScreen( typeof(BFScreenRawImage) );
			_curScreen.SetScreenObj(_leftmesh, _rightmesh);
			_curScreen.SetPlayMode(Video3DType.Video2D);
		}

        m_curScreenAngle = 0;
        // Angle is reset with the new screen, so ScreenTurn counts from 0.
        _curScreen.FlipByAngle(0);
		

        _playerManager.OnEndCallBack = OnPlayEnd;
		_playerManager.OnInfoCallBack = OnInfoCallBack;
		
		// First-frame-ready goes through CallOnPlayStart, which queues OnPlayStart.
		_playerManager.OnVideoFirstFrameReadyCallBack = CallOnPlayStart;
		
		_playerManager.OnErrorCallback = OnPlayError;
		_playerManager.OnSubtitleCallBack = OnSubtitleCallBack;
		_playerManager.OnUpdateSubtitleTextCallBack = OnUpdateSubtitleTextCallBack;
		_playerManager.OnSeekComplateCallBack = OnSeekComplate;
		_playerManager.OnFirstFrameTimeCB = OnFirstFrameTime;
	}

	public void StopPlayer()
	{
		ChangeStatus(VideoPlayStatus.None);

		if (_playerManager)
		{
			_playerManager.Stop();
			_playerManager.UnLoad();
		}
	}

	public int GetSpeed()
	{
		// Returns -1 when P2P is not active.
		if (IP2PServices.Instance.P2PActive())
		{
			return IP2PServices.Instance.P2PGetSpeed();
		}
		return -1;
	}

	public virtual void SetSeekPos(int pos)
	{
		if (IsStarted())
		{
			m_tarSeekPos = pos;
			_playerManager.SeekTo(pos);
		}
	}

	public virtual  void Seek(float sec)
	{
		// Positions are in milliseconds. For example, at 10000 a Seek(-15) gives -5000, which is
		// clamped to 0; targets past GetDuration are clamped to the duration. The target is set
		// before the player seeks, so it is reported at once.
		m_tarSeekPos = GetCurrentPosition() + (int)(sec * 1000);
		int actuallyDuration = GetDuration();
		if (m_tarSeekPos < 0)
		{
			m_tarSeekPos = 0;
		}
		else if (m_tarSeekPos > actuallyDuration)
		{
			m_tarSeekPos = actuallyDuration;
		}

		_playerManager.Seek(sec);
	}

	public int GetDuration()
	{
		return _playerManager.GetDuration();
	}
	
	public int GetCurrentPosition()
	{
		// A pending seek or pause target takes priority over the player's own position.
		if (m_tarSeekPos >= 0)
			return m_tarSeekPos;
		
		if (_playerManager == null)
		{
			return 0;
		}

		return _playerManager.GetSeekPosition();
	}
	
	#region INTERNAL_FUNC

	
	private void CallOnPlayStart()
	{
		Loom.QueueOnMainThread(() => {
			OnPlayStart();
		});
	}

	protected virtual void ChangeStatus(VideoPlayStatus status)
	{
		_status = status;
		if (ChangeStatusCallback != null)
			ChangeStatusCallback(status);
	}


	public void ScreenTurn(int angle)
	{
        // Wraps once per call: 0 turned by -90 gives 270, and 300 turned by +90 gives 390, then
        // 30. Exactly 360 is kept.
        m_curScreenAngle += angle;
        if (m_curScreenAngle < 0)
	    {
            m_curScreenAngle += 360;
        }
        if (m_curScreenAngle > 360)
	    {
            m_curScreenAngle -= 360;
        }

		if (_curScreen) {
			_curScreen.FlipByAngle (m_curScreenAngle);
		}

	}

	//设置屏幕类型
	public void SetScreenMode(Video3DType v3dMode)
	{
		_video3D = v3dMode;

        // Panorama screens also get the model type, and the 3D type is published to the shared
        // PlayViewDataController parameters.
        if (_curScreen is BFScreenPanomara)
        {
            Singleton<PlayViewDataController>.Instance.VideoParameter.Video3DType = _video3D;

            (_curScreen as BFScreenPanomara).SetVideoModelType(v3dMode, mModelType);
        }

		// Needs _curScreen, so InitMediaController must have run first.
		_curScreen.SetPlayMode( v3dMode );
	}

	public void SetScreenMesh(MeshFilter leftMesh,MeshFilter rightMesh)
	{
		if (_curScreen is BFScreenPanomara)
		{
			(_curScreen as BFScreenPanomara)._leftMesh = leftMesh;
			(_curScreen as BFScreenPanomara)._rightMesh = rightMesh;


		}
	
	}

	public Texture GetTexture(){
		if (_curScreen is BFScreenPanomara)
		{
			return (_curScreen as BFScreenPanomara).TextureInstance;
			
			
		}
		return null;
	}
	public void TrunVideoScreen()
	{
	}

	#endregion

	#region SceneBrightness

	// 画面背景渐变
	private void UpdateSceneBrightness()
	{
		if (IsAnimatingBackground)
		{
			// At 60 fps a frame adds about 0.0167 / 1.3 ≈ 0.0128, so a fade takes about 78 frames.
			// At 1 the percentage resets and _isDark flips.
			_theaterModeLerpPercentage += Time.deltaTime / SwitchDruration;
			BackgroundRenderer.material.color = Color.Lerp(m_Begincolor, m_EndColor, _theaterModeLerpPercentage);

			// animation suc
			if (_theaterModeLerpPercentage >= 1f)
			{
				_theaterModeLerpPercentage = 0;
				_isDark = !_isDark;
				IsAnimatingBackground = false;
			}
		}
	}

	public void SwitchSceneBrightness(BrightnessType type,bool force=false)
	{
		// A repeat of the last requested type is ignored, even when forced; the initial value is
		// None.
		if (BackgroundRenderer == null  || m_LastBrightnessType == type)
			return;

		m_LastBrightnessType = type;
		switch(type)
		{
		case BrightnessType.White:
			m_EndColor = Color.white;
			break;
		case BrightnessType.Gray:
			m_EndColor = new Color32(76,76,76,255);//80% gray light
			break;
		case BrightnessType.Black:
			m_EndColor = Color.black;
			break;
		default:
			// None records itself as the last type and stops any fade without changing the color.
			IsAnimatingBackground = false;
			return;
		}
		if(force){
			// Forced changes set the color directly, with no animation.
			BackgroundRenderer.material.color = this.m_EndColor;
			return;
		}

		// The fade starts from the renderer's current color.
		m_Begincolor = BackgroundRenderer.material.color;
		IsAnimatingBackground = true;
	}
	#endregion
}
