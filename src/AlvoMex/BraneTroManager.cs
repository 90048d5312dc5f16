/*
 * Single entry point for video playback. Play picks or creates a player component of the requested
 * type, caches one per type under the manager's object, copies the manager's callbacks into it and
 * starts the path, sending P2P streams through IP2PServices. Other methods forward to the active
 * player and return a neutral value when none is attached. Relative seeks from Seek are gathered
 * and sent only after two seconds without another call, which Update checks; GetSeekPosition
 * reports the pending target meanwhile. A seek issued while paused resumes the player and pauses
 * it again when the seek completes.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace AlvoMex{
	public class BraneTroManager : MonoBehaviour {
		private GameObject _BraneTroManagerObj;
		
		/// <summary>
		/// One cached player per type; Play deactivates a replaced player rather than destroying
		/// it.
		/// </summary>
		private Dictionary<BraneTroType, IBPlayer> _Players = new Dictionary<BraneTroType, IBPlayer> ();
		private IBPlayer BraneTroController{get;set;}
        public System.Action<int> OnFirstFrameTimeCB;
        /// <summary>
        /// Time.realtimeSinceStartup at the last Play call, used to measure the time to the first
        /// frame.
        /// </summary>
        private float startPlayTime;
		
		public Action<int, object> OnInfoCallBack{get;set;}
		public Action<int> OnErrorCallback{ get; set; }
		public Action OnEndCallBack{get;set;}
		public Action OnReadyCallBack{get;set;}
		public Action OnSeekComplateCallBack{get;set;}
		// 首帧相关
		public Action OnVideoFirstFrameReadyCallBack{get;set;}
		public static Texture2D VideoTextureDump;

		//字幕
		public Action OnSubtitleCallBack{get;set;}
        public Action<string> OnUpdateSubtitleTextCallBack { get; set; }

		#region 
		public int PlayerNum
		{
			get{
				return this._Players.Count;
			}
		}
		
		// type
		private BraneTroType _CurrentPlayerType;
		public BraneTroType PlayerType
		{
			get{
				return this._CurrentPlayerType;
			}
		}
		
		// path
		private string _CurrentMoviePath;
		public string MoviePath
		{
			get{
				return this._CurrentMoviePath;
			}
		}
		
		// start time
		private int _CurrentMovieStartTime;
		public int MovieStartTime
		{
			get{
				return this._CurrentMovieStartTime;
			}
		}
		
		// auto start
		private bool _IsCurrentMovieAutoStart;
		public bool MovieAutoStart
		{
			get{
				return this._IsCurrentMovieAutoStart;
			}
		}
		
		// seek相关
		private float _OperateStartTime;
		/// <summary>
		/// Sum of the pending relative seeks, in seconds.
		/// </summary>
		private float _OperateProgress;
		/// <summary>
		/// Position in ms that the pending seeks are counted from; null when none are pending.
		/// </summary>
		private int? _CurrentSeekPosition;
		/// <summary>
		/// True only after P2PStartPlay returned a nonnegative code in the current Play call.
		/// </summary>
		private bool _IsStartP2P;


		// isAutoStart 是否自动开始播放，在onready回调后立即播放

		#endregion

		
		// singleton
		private static BraneTroManager _Instance;
		public static BraneTroManager Instance
		{
			get{
				if(_Instance == null)
				{
					// Reuses a manager already in the scene; either way _BraneTroManagerObj is set,
					// which CreateControllerObject depends on.
					_Instance = GameObject.FindObjectOfType(typeof(BraneTroManager)) as BraneTroManager;
					
					if(_Instance != null)
					{
						_Instance._BraneTroManagerObj = _Instance.gameObject;
					}
					else
					{
						GameObject braneTroManagerObj = new GameObject("BraneTroManager");
						braneTroManagerObj.transform.parent = null;
						braneTroManagerObj.transform.localPosition = Vector3.zero;
						braneTroManagerObj.transform.localRotation = Quaternion.identity;
						braneTroManagerObj.transform.localScale = Vector3.one;

						_Instance = braneTroManagerObj.AddComponent<BraneTroManager>();
						_Instance._BraneTroManagerObj = braneTroManagerObj;
					}
				}
				return _Instance;
			}
		}
		#region enter
		public void Play(BraneTroType playerType, string path, int startTime = 0, int roundid = 0, bool rootDict = true, bool isAutoStart = true)
		{
			// The previous player is stopped and hidden but stays in _Players for reuse.
			if(this.BraneTroController != null)
			{
				// reset
				this.Stop();
				this.BraneTroController.gameObject.SetActive(false);
				this.BraneTroController = null;
			}
			
			if(startTime < 0)
			{
				startTime = 0;
			}
			// Reference point for the elapsed time reported by OnFirstFrameTime.
			this.startPlayTime = Time.realtimeSinceStartup;
			
			this._CurrentPlayerType = playerType;
			this._CurrentMoviePath = path;
			this._CurrentMovieStartTime = startTime;
			this._IsCurrentMovieAutoStart = isAutoStart;

			// 首先查找，工厂列表
			if(this._Players.ContainsKey(playerType))
			{
				this.BraneTroController = this._Players[playerType];
			}

			// 若没有找到，就生成
			if(this.BraneTroController == null)
			{	
				GameObject controllerObj = this.CreateControllerObject();
				switch(playerType)
				{
					case BraneTroType.GPU_PLAYER:
						this.BraneTroController = controllerObj.AddComponent<BFGPUPlayer>();
						break;
					case BraneTroType.GPU_PLUS_PLAYER:
						this.BraneTroController = controllerObj.AddComponent<BFGPUPlusPlayer>();
						break;
					case BraneTroType.CPU_PLAYER:
						this.BraneTroController = controllerObj.AddComponent<BFCPUPlayer>();
						break;
				}
				this._Players[playerType] = this.BraneTroController;

			}
            this.BraneTroController.SetRoundId(roundid);
            this.BraneTroController.gameObject.SetActive(true);
			// Delegate values are copied here, so callbacks set on the manager after Play reach
			// the player only on the next Play. Errors and seek completion go through the
			// manager's own methods, which read the manager's delegates when they fire.
			this.BraneTroController.OnInfoCallBack = this.OnInfoCallBack;
			this.BraneTroController.OnErrorCallback = this.OnError;
			this.BraneTroController.OnEndCallBack = this.OnEndCallBack;
			this.BraneTroController.OnReadyCallBack = this.OnReadyCallBack;
			this.BraneTroController.OnSeekComplateCallBack = this.OnSeekComplateCallBackFunc;
			this.BraneTroController.OnVideoFirstFrameReadyCallBack = this.OnVideoFirstFrameReadyCallBack;
			this.BraneTroController.OnSubtitleCallBack = this.OnSubtitleCallBack;
			this.BraneTroController.OnUpdateSubtitleTextCallBack = this.OnUpdateSubtitleTextCallBack;
            // Static hook shared by all IBPlayer instances, so the manager that called Play last
            // receives the first-frame times.
            IBPlayer.OnFirstFrameTime = OnFirstFrameTime;

			BraneTroCommon.Log("playerType " + playerType + " path " + path + " startTime " + startTime);
			this._IsStartP2P = false;
			// P2P streams pass only the scheme to the engine; if P2PStartPlay returns a negative
			// code, nothing is played and the code goes to the error callback.
			if (path.StartsWith("qstp://"))
			{
				BraneTroCommon.Log("P2PInit");
				IP2PServices.Instance.P2PInit();

				int p2pcode = IP2PServices.Instance.P2PStartPlay(path);
				if (p2pcode >= 0)
				{
					_IsStartP2P = true;
				}
				else
				{
					Debug.Log("p2p Error " + p2pcode);
					this.OnError(p2pcode);
				}

				if(_IsStartP2P)
				{
					this.BraneTroController.Play("qstp://", startTime, true, isAutoStart);
				}
			}
			else if (path.StartsWith("http://"))
			{
				// HTTP paths always pass true for rootDict; only non-HTTP, non-P2P paths use the
				// caller's value.
				this.BraneTroController.Play(path, startTime, true, isAutoStart);
			}
			else
			{
				this.BraneTroController.Play(path, startTime, rootDict, isAutoStart);
			}

			// 初始化3d音效
			this.BraneTroController.Init3DAudio();
		}
		
		private GameObject CreateControllerObject()
		{
			// Each new player gets its own child object under the manager, which needs
			// _BraneTroManagerObj set by Instance.
			return new GameObject("BraneTroController"){
				transform = {
					parent = _BraneTroManagerObj.transform,
					localPosition = Vector3.zero,
					localRotation = Quaternion.identity,
					localScale = Vector3.one
				}
			};
		}
		
		/// <summary>
		/// Null-checked wrapper, so an error callback assigned after Play still receives errors.
		/// </summary>
		private void OnError(int code)
		{
			if(this.OnErrorCallback != null)
			{
				this.OnErrorCallback(code);
			}
		}

		public bool HasPlaying{
			get{
				if(this.BraneTroController == null)
				{
					return false;
				}
				return this.BraneTroController.HasPlaying;
			}
		}
        
		public void Pause()
		{
			if(this.BraneTroController == null)
			{
				BraneTroCommon.Log("Pause  On None BraneTroController");
				return;
			}
			BraneTroCommon.Log("Pause");
			this.BraneTroController.Pause();
		}

		public void Resume()
		{
			if(this.BraneTroController == null)
			{
				BraneTroCommon.Log("Resume  On None BraneTroController");
				return;
			}
			this.BraneTroController.Resume();
			BraneTroCommon.Log("Resume");
		}

		public void Stop()
		{
			if(this.BraneTroController == null)
			{
				BraneTroCommon.Log("Stop  On None BraneTroController");
				return;
			}
			// Clearing the pending seek state keeps Update from issuing a seek after the stop.
			this._OperateStartTime = 0;
			this._OperateProgress = 0;
			this._CurrentSeekPosition = null;
			this.BraneTroController.Stop();
			BraneTroCommon.Log("Stop");
		}
		
		public void UnLoad()
		{
			// fix 无法释放首帧的纹理
			if(BraneTroManager.VideoTextureDump != null)
			{
				GameObject.Destroy(BraneTroManager.VideoTextureDump);
				BraneTroManager.VideoTextureDump = null;
			}
			
			// BFScreenCommon swaps blackTexture for its default texture, so the screen returns to
			// the mesh's original picture.
			if(BFScreenManager.CurrentScreen != null)
	        {
				BFScreenManager.CurrentScreen.SetTexture(Texture2D.blackTexture);
	        }
			
			BraneTroCommon.Log("P2PUnInit");
			// P2P is stopped and uninitialized whether or not the last Play started it.
			IP2PServices.Instance.P2PStopPlay();
			IP2PServices.Instance.P2PUnInit();
			BraneTroCommon.Log("UnLoad");
			this._IsStartP2P = false;
		}
		
		public bool IsPlaying(){
			if(this.BraneTroController == null)
			{
				BraneTroCommon.Log("IsPlaying  On None BraneTroController");
				return false;
			}
			
			return this.BraneTroController.IsPlaying;
		}
		
		public bool IsLoaded(){
			// True from the first Play onward: Stop leaves the player attached, and only the next
			// Play replaces it.
			return this.BraneTroController != null;
		}

		/// <summary>
		/// Gets the duration.
		/// </summary>
		/// <returns>The duration.milliseconds</returns>
		public int GetDuration()
		{
			if(this.BraneTroController == null)
			{
				BraneTroCommon.Log("GetDuration  On None BraneTroController");
				return 0;
			}
			return this.BraneTroController.GetDuration();
		}
		
		/// <summary>
		/// Gets the seek position.
		/// </summary>
		/// <returns>The seek position.milliseconds</returns>
		public int GetSeekPosition()
		{
			if(this.BraneTroController == null)
			{
				BraneTroCommon.Log("GetSeekPosition  On None BraneTroController");
				return 0;
			}
			
			// While seeks are pending, the player's position plus the pending offset is reported;
			// for example 10000 ms with 7.5 s pending gives 17500.
			if(this._OperateStartTime != 0)
			{
				int operateProgress = this.BraneTroController.GetSeekPosition();
				operateProgress += (int)(this._OperateProgress * 1000);
				return operateProgress;
			}
			// ms
			return this.BraneTroController.GetSeekPosition();
		}
		
		/// <summary>
		/// Seek the specified iSeek1000.
		/// </summary>
		/// <param name="iSeek">milliseconds.</param>
		public void SeekTo(int iSeek)
		{
			if(this.BraneTroController == null)
			{
				BraneTroCommon.Log("Seek  On None BraneTroController");
				return;
			}

			if(this.BraneTroController.CurrentState == IBPlayer.MEDIAPLAYER_STATE.PAUSED)
			{
				// The player is resumed for the seek, and OnSeekComplateCallBackFunc pauses it
				// again.
				this._SeeekOnPause = true;
				this.BraneTroController.Resume();
			}
			
			// An absolute seek discards any pending relative seeks.
			this._CurrentSeekPosition = null;
			this._OperateStartTime = 0; 
			this._OperateProgress = 0;
			
			// The target is clamped to the range 0 to duration; a duration of 0 or less yields 0.
			int duration = this.GetDuration();
			if(iSeek > duration){
				iSeek = duration;
			}
			
			if(iSeek <= 0){
				iSeek = 0;
			}

			BraneTroCommon.Log ("SeekTo:" + iSeek);

            this.BraneTroController.Seek(iSeek);
		}
		
		private bool _SeeekOnPause;

		/// <summary>
		/// iSeek is a relative offset in seconds. With isUpdateNow false it is only added to the
		/// pending total; with true it is applied at once from the pending base or the current
		/// position.
		/// </summary>
		public void Seek(float iSeek, bool isUpdateNow = false)
		{
			if(this.BraneTroController == null)
			{
				BraneTroCommon.Log("Seek  On None BraneTroController");
				return;
			}
			
			if(this.BraneTroController.CurrentState == IBPlayer.MEDIAPLAYER_STATE.PAUSED)
			{
				this._SeeekOnPause = true;
				this.BraneTroController.Resume();
			}
			
			if(isUpdateNow){
				int currentSeekPosition = this.GetSeekPosition();
				
				// When seeks are pending, counting starts from the stored base, because the
				// reported position already includes the pending offset.
				if(this._CurrentSeekPosition != null)
					currentSeekPosition = (int)this._CurrentSeekPosition;
				
				int duration = this.GetDuration();
				currentSeekPosition += (int)(iSeek * 1000);
				
				if(currentSeekPosition > duration)
					currentSeekPosition = duration;

				if (currentSeekPosition <= 0) {
					currentSeekPosition = 0;
				}
				
				this._CurrentSeekPosition = null;
				this._OperateStartTime = 0;
				this._OperateProgress = 0;
				BraneTroCommon.Log("Seek:" + currentSeekPosition);
				this.BraneTroController.Seek(currentSeekPosition);
			}else{
				// Example: at 10000 ms, Seek(5) then Seek(5) store base 10000 and progress 10; two
				// seconds later Update calls Seek(10, true), which seeks to 20000.
				if(this._CurrentSeekPosition == null){
					this._CurrentSeekPosition = GetSeekPosition();
				}
				
				this._OperateStartTime = Time.realtimeSinceStartup;
				this._OperateProgress += iSeek;

				// add
				int newOperatePos = (int)this._CurrentSeekPosition;
				newOperatePos += (int)(this._OperateProgress * 1000);
				int dura = this.GetDuration();
				if(newOperatePos > dura)
				{
					// Integer division caps the total at whole seconds: base 10000, duration 60500
					// and a total of 55 become 50, a target of 60000 ms.
					this._OperateProgress = (dura - (int)this._CurrentSeekPosition) / 1000;
				}

				if (newOperatePos <= 0) {
					// With base 10500 the floor is -10 seconds, since integer division truncates
					// toward zero, so the target becomes 500 ms rather than 0.
					this._OperateProgress = -(int)this._CurrentSeekPosition / 1000;
				}
			}
		}

		
		void Update ()
		{
			// Fires the pending seek once more than two real seconds have passed since the last
			// gathering Seek call.
			if(this._OperateStartTime != 0 && (Time.realtimeSinceStartup - this._OperateStartTime) > 2)
			{
				this.Seek(this._OperateProgress, true);
				this._CurrentSeekPosition = null;
				this._OperateStartTime = 0;
				this._OperateProgress = 0;
			}
		}
		
		void OnSeekComplateCallBackFunc()
		{
			if(this.OnSeekComplateCallBack != null)
			{
				this.OnSeekComplateCallBack();
			}
			
			if(this._SeeekOnPause)
			{
				this._SeeekOnPause = false;
				// Restores the paused state after a seek that had to resume the player.
				this.BraneTroController.Pause();
			}
		}

        void OnFirstFrameTime(int time)
        {
            if (this.OnFirstFrameTimeCB != null)
            {					
                // The work runs on the main thread through Loom. GPU_PLUS_PLAYER reports only when
                // time is -1 and other types only when time is positive, and the value passed on
                // is the ms elapsed since Play, not time. For example, Play at 12.3 s and a
                // callback at 13.0455 s gives 746.
                Loom.QueueOnMainThread(() => {
                    Debug.Log(">time first: "+time);
                    int spent = 0;
                    if (this._CurrentPlayerType == BraneTroType.GPU_PLUS_PLAYER)                       
					{                       
                        if (time == -1)                           
						{                           
							spent = Mathf.CeilToInt((Time.realtimeSinceStartup - startPlayTime) * 1000);                       
						}
						else
						{
							return;
						}              
                    }                   
					else                    
					{                        
						if (time > 0)                            
						{                            
							spent = Mathf.CeilToInt ((Time.realtimeSinceStartup - startPlayTime) * 1000);                        
						}					   
						else
						{
							return;
						}
                    }                    
					Debug.Log (">time cb: " + time + " - " + spent);                
					this.OnFirstFrameTimeCB (spent);
				});
			}
        }
		#endregion

		#region BFStrem SDK

	
		public virtual void InitSubTitle()
		{
			if(this.BraneTroController == null)
			{
				BraneTroCommon.Log("InitSubTitle  On None BraneTroController");
				return;
			}
			
			this.BraneTroController.InitSubTitle();
		}
		
		public virtual void SetSubTitleIndex(int index)
		{
			if(this.BraneTroController == null)
			{
				BraneTroCommon.Log("SetSubTitleIndex  On None BraneTroController");
				return;
			}
			
			this.BraneTroController.SetSubTitleIndex(index);
		}
		

		/// <summary>
		/// Null when no player is attached.
		/// </summary>
		public int[] GetSliceQualitys()
		{
			if(this.BraneTroController == null)
			{
				return null;
			}
			return this.BraneTroController.GetSliceQualitys();
		}
		
		public void SetSliceQuality(int quality)
		{
			if(this.BraneTroController != null)
			{
				this.BraneTroController.SetSliceQuality(quality);
			}
		}
		#endregion

		public IBPlayer GetCurPlayer()
		{
			return BraneTroController;
		}
	}
}
