/*
 * The base for all players. It holds the state, callbacks and texture fields that subclasses and
 * the Java listener write, and once per frame it turns those writes into callbacks. Update
 * compares CurrentState with its last seen copy in _CurrentState: READY and END handlers run once
 * per change, and the ERROR handler runs each time ERROR is set. Play, Pause, Resume and Stop here
 * only change the state. The device players call them around their own Java calls, and subclasses
 * supply creation, seeking and timing.
 */
using UnityEngine;

namespace AlvoMex
{
	/// <summary>
	/// IBPlayer for BraneTro.
	/// </summary>
	public abstract class IBPlayer : MonoBehaviour
	{
		#region State

		/// <summary>
		/// The numeric values are fixed. Update has handlers only for READY, END and ERROR; the
		/// other states are set by the control methods.
		/// </summary>
		public enum MEDIAPLAYER_STATE
		{
			NOT_READY = 0,
			READY = 1,
			END = 2,
			PLAYING = 3,
			PAUSED = 4,
			STOPPED = 5,
			ERROR = 6
		}

		// current state
		public MEDIAPLAYER_STATE CurrentState { get; set; }

		public UnityEngine.Texture SplashTexture;
		public bool IsAutoStart { get; set; }
		public int TextureWidth { get; set; }
		public int TextureHeight { get; set; }

		/// <summary>
		/// Written by the listener or Call_Load before ERROR is set, and reset to 0 once Update has
		/// reported it.
		/// </summary>
		public int ErrorCode;

		public System.Action<int, object> OnInfoCallBack { get; set; }
		public System.Action<int> OnErrorCallback { get; set; }
		public System.Action OnEndCallBack { get; set; }
		public System.Action OnReadyCallBack { get; set; }

		// update to mainlayer when seek completed
		public System.Action OnSeekComplateCallBack {get; set;}

		// update to err layer when video ready
		public System.Action OnVideoFirstFrameReadyCallBack {get; set;}

		/// <summary>
		/// Static, so every player shares it. It gets 1 from the native first-frame callback and -1
		/// from info code 15.
		/// </summary>
		public static System.Action<int> OnFirstFrameTime;

		// update to until which need subtitle
		public System.Action OnSubtitleCallBack {get; set;}

		// update to subtitlemanager which ui should show
		public System.Action<string> OnUpdateSubtitleTextCallBack {get; set;}

		protected Texture2D _VideoTexture;
		/// <summary>
		/// Reset by Play and set by the first-frame coroutine. IsPlaying needs it to be true.
		/// </summary>
		protected bool _IsFirstFrameReady = false;
		
		#endregion

		protected abstract void CreatePlayer();

		public abstract void DestoryPlayer();

		public abstract int GetDuration();
		public abstract int GetSeekPosition();

		public abstract void Seek(int iSeek);

		#region play control

		// Play
		public virtual void Play(string path, int startTime, bool rootDict = true, bool isAutoStart = true)
		{
			_IsFirstFrameReady = false;
			IsAutoStart = isAutoStart;
			CurrentState = MEDIAPLAYER_STATE.NOT_READY;
		}

		public virtual void Pause()
		{
			CurrentState = MEDIAPLAYER_STATE.PAUSED;
		}

		public virtual void Resume()
		{
			CurrentState = MEDIAPLAYER_STATE.PLAYING;
		}

		public virtual void Stop()
		{
			CurrentState = MEDIAPLAYER_STATE.STOPPED;
		}

		public virtual void SetRoundId(int roundid)
		{
			_roundId = roundid;
		}
        
        public virtual string GetVideoDetialInfo()
        {
            return null;
        }

        public virtual void SetAudioStream(int index)
        {
        }

        public virtual void SetVideoId()
        {
        }
        
		public virtual  int[]  GetSliceQualitys(){
			return null;
		}
		
		public virtual void SetSliceQuality(int quality){
		}

		public virtual void setHeadPosition3DAudio(float[] head_pose){
		}

		public virtual void Init3DAudio(){
			
		}
		#endregion
		
		protected IBPlayer()
		{
		}

		protected virtual void OnReady()
		{
		}

		protected virtual void OnEnd()
		{
		}

		protected virtual void OnError()
		{
		}

        protected int _InfoCode = 0;
        protected object _InfoParam;
        /// <summary>
        /// 0 means no video id. SetRoundId must run before CreatePlayer for SetVideoId to send it.
        /// </summary>
        protected int _roundId = 0;

		/// <summary>
		/// Only the latest code and parameter are kept, so when two arrive before Update the first
		/// is overwritten. Code 15 also reports -1 through OnFirstFrameTime immediately.
		/// </summary>
		public virtual void OnInfo(int iCode, object param)
		{
            _InfoCode = iCode;
            _InfoParam = param;
            if (iCode == 15)
            {
                if (OnFirstFrameTime != null)
                    OnFirstFrameTime(-1);
				Debug.Log(">time oninfo");
            }
		}
		
		public bool IsPlaying 
		{
			get
			{
				return _IsFirstFrameReady && CurrentState == MEDIAPLAYER_STATE.PLAYING;
			}
		}
		
		/// <summary>
		/// Also true while PAUSED. IsPlaying, by contrast, needs PLAYING and the first frame.
		/// </summary>
		public bool HasPlaying
		{
			get
			{
				return CurrentState == MEDIAPLAYER_STATE.PAUSED || CurrentState == MEDIAPLAYER_STATE.PLAYING;
			}
		}

		public virtual void InitSubTitle()
		{
		}

		public virtual void SetSubTitleIndex(int index)
		{
		}

		/// <summary>
		/// The last state Update acted on. It starts equal to CurrentState's default, so no handler
		/// runs until the state changes.
		/// </summary>
		protected MEDIAPLAYER_STATE _CurrentState = MEDIAPLAYER_STATE.NOT_READY;
        
		// Update is called once per frame
		public virtual void Update()
		{
		    // A pending info code is forwarded once and then cleared, and code 1023 also fires
		    // OnSubtitleCallBack. Because 0 marks "nothing pending", an info code of 0 is never
		    // forwarded.
		    if (_InfoCode != 0)
            {
                if (OnInfoCallBack != null)
                {
                    OnInfoCallBack(_InfoCode, _InfoParam);
                }
                if (_InfoCode == 1023)
                {
                    if (OnSubtitleCallBack != null)
                    {
                        OnSubtitleCallBack();
					}
                }
                _InfoCode = 0; 
                _InfoParam = null;
            }
			
			// ERROR is handled even when unchanged. Its branch moves the state to STOPPED, so a
			// second error is still reported, and each error only once.
			if (_CurrentState != CurrentState || CurrentState == MEDIAPLAYER_STATE.ERROR)
			{
				_CurrentState = CurrentState;
				switch (_CurrentState)
				{
				// Example: the listener sets READY. On the next frame _CurrentState becomes READY
				// and OnReadyCallBack and OnReady run. BFCPUPlayer.OnReady then sets PLAYING,
				// which the following frame records without a handler.
				case MEDIAPLAYER_STATE.READY:
					{
						if (OnReadyCallBack != null)
							OnReadyCallBack();
						OnReady();
					}
					break;
				case MEDIAPLAYER_STATE.END:
					{
						if (OnEndCallBack != null)
							OnEndCallBack();
						OnEnd();
					}
					break;
				case MEDIAPLAYER_STATE.ERROR:
					{
						BraneTroCommon.Log(">player in error cb: " + ErrorCode);
						// CurrentState becomes STOPPED before the callbacks run, so a state set by
						// a callback, for example NOT_READY from a new Play, is kept and seen as a
						// change on the next frame.
						CurrentState = MEDIAPLAYER_STATE.STOPPED;
						if (OnErrorCallback != null)
						{
							OnErrorCallback(ErrorCode);
						}
						OnError();
						_CurrentState = MEDIAPLAYER_STATE.STOPPED;
						ErrorCode = 0;
					}
					break;
				}
			}
		}
		

	}
}
