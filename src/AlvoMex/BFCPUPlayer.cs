/*
 * Plays video through a Java media player created over JNI, with frames drawn into a Unity texture
 * by a native surface plugin. Play resets the base state, stops and releases any previous player,
 * creates a new one, and loads the path either directly or after copying a StreamingAssets file
 * into persistentDataPath. The Java listener writes only CurrentState, ErrorCode and info into the
 * player, and IBPlayer.Update turns those writes into OnReady and OnEnd. OnReady starts
 * RealStartPlay, which hands a native Surface to the Java player and starts the per-frame plugin
 * events and the first-frame check. Stop releases the Java player, so each Play builds a new one.
 */
using System;
using UnityEngine;
using System.Collections;
using System.IO;

namespace AlvoMex
{
    public class BFCPUPlayer : IBPlayer
    {
        /// <summary>
        /// Only pausing is handled here, so when the app returns to the foreground playback stays
        /// paused until Resume is called.
        /// </summary>
        protected void OnApplicationPause(bool bPause)
        {
            if (bPause)
            {
                Pause();
            }
        }


        /// <summary>
        /// The video id is sent right after creation because setVideoID needs the new Java player.
        /// BFGPUPlayer and BFGPUPlusPlayer override this with the same steps and a different
        /// integer passed to createPlayer.
        /// </summary>
        protected override void CreatePlayer()
        {
            Call_Create();
            SetVideoId();
        }
        public override void DestoryPlayer()
        {
            Call_Destroy();
        }

        public override void SetVideoId()
        {
            // _roundId stays 0 until SetRoundId is called, and 0 means no id is sent.
            if (_roundId != 0)
            {
                string info = _roundId.ToString();
                StormPlayer.Call("setVideoID", info);

                BraneTroCommon.Log(">setVideoID: " + info);
            }
        }

        public override void SetAudioStream(int index)
        {
            if (StormPlayer != null)
            {
                StormPlayer.Call<int>("setAudioStream", index);
            }
        }

        public override string GetVideoDetialInfo()
        {
            string info = null;
            if (StormPlayer != null)
            {
                // The detail text is read with getAudioInfo. Null is returned when no player
                // exists.
                info = StormPlayer.Call<string>("getAudioInfo");
            }
            return info;
        }

        public override int[] GetSliceQualitys()
        {
            int[] result = null;
            if (StormPlayer != null)
            {
                result = StormPlayer.Call<int[]>("getHlsBandwidths");
            }
            return result;
        }

        public override void SetSliceQuality(int quality)
        {
            if (StormPlayer != null)
            {
                // A quality of -1 sends 1 and -1. Any other value sends 0 and that value, for
                // example 2500000 sends 0 and 2500000.
                StormPlayer.Call<int>("setHlsBandwidths", quality == -1 ? 1 : 0, quality);
            }
        }

        public override void setHeadPosition3DAudio(float[] head_pose)
        {
            if (StormPlayer != null)
            {
                StormPlayer.Call<int>("setHeadPosition3DAudio", new object[] { head_pose });
            }
        }

        public override void Init3DAudio()
        {
            Debug.Log(">audio Init3DAudio: ");
            if (StormPlayer != null)
            {
                // The starting pose is six components, all 1, followed by a stereo spread of 0.8.
                float[] headPose = new float[] { 1f, 1f, 1f, 1f, 1f, 1f };
                StormPlayer.Call<int>("setHeadPosition3DAudio", new object[] { headPose });
                float spread = 0.8f;
                StormPlayer.Call<int>("setStereoSpread3DAudio", spread);
            }
        }

        /// <summary>
        /// Runs from IBPlayer.Update after the listener has set READY, which puts Call_Play on
        /// Unity's main thread. Setting PLAYING here is recorded by the next Update without a
        /// handler.
        /// </summary>
        protected override void OnReady()
        {
            Call_Play();
            CurrentState = MEDIAPLAYER_STATE.PLAYING;
        }

        /// <summary>
        /// Reaching the end tears the player down through Stop, so playing again needs another
        /// Play.
        /// </summary>
        protected override void OnEnd()
        {
            Stop();
        }

        /// <summary>
        /// RealStartPlay starts this check. After a fixed half-second wait it treats the first
        /// frame as shown and raises the callback. It then hands the new texture to the current
        /// screen, sized to the video, and destroys the previous texture kept in VideoTextureDump.
        /// _IsFirstFrameReady is reset by each Play, so the body runs once per load.
        /// </summary>
        protected IEnumerator OnFirstFrameUpdate()
        {
            yield return new WaitForSeconds(0.5f);

            if (!_IsFirstFrameReady)
            {
                BraneTroCommon.Log("OnFirstFrameReady");

                if (OnVideoFirstFrameReadyCallBack != null)
                {
                    OnVideoFirstFrameReadyCallBack();
                }

                if (BFScreenManager.CurrentScreen != null)
                {
                    BFScreenManager.CurrentScreen.SetTexture(_VideoTexture);
                    BFScreenManager.CurrentScreen.Resize(TextureWidth, TextureHeight);
                }

                _IsFirstFrameReady = true;

                // The old texture is kept alive until the screen has the new one. Destroying it
                // earlier could leave the screen holding a destroyed texture during the
                // half-second wait.
                if (BraneTroManager.VideoTextureDump != null)
                {
                    UnityEngine.Object.Destroy(BraneTroManager.VideoTextureDump);
                    BraneTroManager.VideoTextureDump = null;
                }
            }

        }

        /// <summary>
        /// Set by Play and read later by Call_InitSubTitle to attach subtitles for the same file.
        /// </summary>
        public string MoviePath { get; set; }

        /// <summary>
        /// Cleared by every Play and set by RealStartPlay once a texture exists for the current
        /// player. Call_Destroy sends plugin event 102 only when it is set.
        /// </summary>
        protected bool _IsInitTexture = false;
        /// <summary>
        /// 播放
        /// </summary>
        /// <param name="path">绝对路径</param>
        /// /// <param name="startTime">起播时间</param>
        /// /// <param name="rootDict">绝对目录</param>
        public override void Play(string path, int startTime, bool rootDict = true, bool isAutoStart = true)
        {
            base.Play(path, startTime, rootDict, isAutoStart);

            MoviePath = path;

            // Any earlier Java player is stopped and released before a new one is created, so only
            // one is held at a time.
            Stop();
            _IsInitTexture = false;
            CreatePlayer();

            // When rootDict is true the path is used as given. When it is false the path is
            // treated as relative to StreamingAssets and is loaded later from a copy.
            if (rootDict)
            {
                Call_Load(path, startTime);
            }
            else
            {
                StartCoroutine(CopyStreamingAssetVideoAndLoad(path, startTime));
            }
        }


        /// <summary>
        /// A copied video lands in this folder only when its relative path begins with Data/.
        /// Copies placed elsewhere under persistentDataPath are left in place.
        /// </summary>
        void OnApplicationQuit()
        {
            if (Directory.Exists(Application.persistentDataPath + "/Data"))
            {
                Directory.Delete(Application.persistentDataPath + "/Data", true);
            }
        }

        /// <summary>
        /// An existing copy is reused without checking its contents. WWW is used because on Android
        /// StreamingAssets sits inside the APK and cannot be read with File APIs. On a download
        /// error the message is logged and no load is attempted.
        /// </summary>
        IEnumerator CopyStreamingAssetVideoAndLoad(string strURL, int startTime)
        {
            strURL = strURL.Trim();
            // Example: for strURL " Data/a.mp4 ", the file is read from streamingAssetsPath +
            // "/Data/a.mp4" and written to persistentDataPath + "/Data/a.mp4".
            string write_path = Application.persistentDataPath + "/" + strURL;

            if (!File.Exists(write_path))
            {
                Debug.Log("CopyStreamingAssetVideoAndLoad : " + strURL);
                WWW www = new WWW(Application.streamingAssetsPath + "/" + strURL);
                yield return www;

                if (string.IsNullOrEmpty(www.error))
                {
                    Debug.Log(write_path);
                    // Parent folders are created first because WriteAllBytes does not create them.
                    Directory.CreateDirectory(Path.GetDirectoryName(write_path));
                    File.WriteAllBytes(write_path, www.bytes);
                    Call_Load(write_path, startTime);
                }
                else
                {
                    Debug.Log(www.error);
                }
                www.Dispose();
                www = null;
            }
            else
            {
                Call_Load(write_path, startTime);
            }
        }


        /// <summary>
        /// Destroying the component releases the Java player so it does not outlive the GameObject.
        /// </summary>
        void OnDestroy()
        {
            Stop();
        }

        /// <summary>
        /// The order matters: Call_Stop needs StormPlayer to stop the coroutines and the Java
        /// player, and DestoryPlayer then sets it to null. With no player, both steps return early
        /// and CurrentState is left unchanged.
        /// </summary>
        public override void Stop()
        {
            Call_Stop();
            DestoryPlayer();
        }

        /// <summary>
        /// The base sets PLAYING before the Java start call, so the state changes even when no
        /// player exists.
        /// </summary>
        public override void Resume()
        {
            base.Resume();
            Call_Resume();
        }

        public override void Pause()
        {
            base.Pause();
            Call_Pause();
        }

        protected int GetVideoHeight()
        {
            return Call_GetHeight();
        }

        protected int GetVideoWidth()
        {
            return Call_GetWidth();
        }

        public override int GetDuration()
        {
            return Call_GetDuration();
        }

        /// <summary>
        /// Position and duration come from the Java player as ints in its own units. With no
        /// player, 0 is returned.
        /// </summary>
        public override int GetSeekPosition()
        {
            return Call_GetSeekPosition();
        }

        public override void Seek(int iSeek)
        {
            Call_Seek(iSeek);
        }


        public override void InitSubTitle()
        {
            base.InitSubTitle();

            Call_InitSubTitle();
        }

        public override void SetSubTitleIndex(int index)
        {
            base.SetSubTitleIndex(index);

            Call_SetSubTitleIndex(index);
        }

        //Unity5.6 IOS AOT exception . So we use the static method
        [AOT.MonoPInvokeCallback(typeof(OnFirstFrameCB))]
        protected static int OnFirstFrame(int time)
        {
            // The native plugin calls this through the delegate registered in Call_Load. The time
            // argument is only logged, and subscribers always get 1 from here.
            Debug.Log(">time " + time);
            if (OnFirstFrameTime != null)
                OnFirstFrameTime(1); 

            return 0;
        }

        #region dll import

        /// <summary>
        /// The signature the native side calls: one int in, and an int result returned to it.
        /// </summary>
        protected delegate int OnFirstFrameCB(int time);

        // Held for the life of the program, because the native side keeps calling it.
        private static readonly OnFirstFrameCB _onFirstFrameCB = OnFirstFrame;

        /// <summary>
        /// Registers the first-frame callback. Call_Load calls it before each load, always with the
        /// same static delegate.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("GALVETIXMediaSurface")]
        protected static extern int GALVETIX_Media_Surface_Set_Notify(OnFirstFrameCB cb);

        /// <summary>
        /// Takes the native handle of a Unity texture and its size, and returns a handle that is
        /// passed to Java as a Surface. It returns zero while that handle is not yet available, and
        /// RealStartPlay polls it until it is.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("GALVETIXMediaSurface")]
        protected static extern System.IntPtr GALVETIX_Media_Surface(System.IntPtr texPtr, int width, int height);

        #endregion

        #region android
        /// <summary>
        /// Null means no player exists. The control and query helpers below return early, or return
        /// 0, when it is null.
        /// </summary>
        protected AndroidJavaObject StormPlayer { get; set; }

        /// <summary>
        /// The listener is built first so it can be attached as soon as the player exists.
        /// createPlayer gets AndroidUtility.Current(), the integer 2 and true. The GPU subclasses
        /// differ only in that integer and in the log text.
        /// </summary>
        void Call_Create()
        {
            AndroidJavaClass playerCheckViewUtilClass = new AndroidJavaClass("com.storm.smart.play.utils.PlayCheckUtil");
            playerCheckViewUtilClass.CallStatic("setSupportLeftEye", true);

            var callback = new BraneTroListener(this);

            StormPlayer = new AndroidJavaClass("com.storm.smart.play.call.PlayerWithoutSurfaceFactory").CallStatic<AndroidJavaObject>("createPlayer", AndroidUtility.Current(), 2, true);
            BraneTroCommon.Log("BFCPUPlayer");
            StormPlayer.Call("setListener", callback);
            BraneTroCommon.Log("setListener");
        }

        void Call_Destroy()
        {
            if (StormPlayer == null)
            {
                return;
            }
            BraneTroCommon.Log("DestoryPlayer");

            // Plugin event 102 is sent only when RealStartPlay has set up a texture for this
            // player.
            if (_IsInitTexture == true)
            {
                GL.IssuePluginEvent(102);
                BraneTroCommon.Log("GL.IssuePluginEvent(102)");
            }

            StormPlayer.Call("release");
            // Clearing the reference makes later calls see no player and ends the loop in
            // CallPluginAtEndOfFrames.
            StormPlayer = null;
        }

        /// <summary>
        /// Needs StormPlayer to exist first, and Play calls CreatePlayer before this. A false
        /// result from setVideoPath becomes ERROR with code 0, which IBPlayer.Update reports
        /// through OnErrorCallback on the next frame.
        /// </summary>
        void Call_Load(string path, int startTime)
        {
            GALVETIX_Media_Surface_Set_Notify(_onFirstFrameCB);
            bool canPlay = StormPlayer.Call<bool>("setVideoPath", path, startTime);
            BraneTroCommon.Log("can play? " + canPlay);
            if (!canPlay)
            {
                ErrorCode = 0;
                CurrentState = MEDIAPLAYER_STATE.ERROR;
            }
        }
        /// <summary>
        /// Width and height are read from the Java player only now, after READY, and they size the
        /// texture that RealStartPlay creates. Starting the coroutine by name still runs a subclass
        /// override of RealStartPlay.
        /// </summary>
        void Call_Play()
        {
            GL.IssuePluginEvent(100);

            TextureWidth = GetVideoWidth();

            TextureHeight = GetVideoHeight();

            BraneTroCommon.Log(" TextureWidth " + TextureWidth + " TextureHeight " + TextureHeight);

            StartCoroutine("RealStartPlay");
        }

        /// <summary>
        /// Creates a new texture of the video size once per player and passes its native pointer to
        /// the plugin each frame until a Surface handle comes back. It then sets that Surface on
        /// the Java player through raw JNI, so the IntPtr goes in as an object reference in
        /// jvalue.l. Finally it starts the frame events and the first-frame check.
        /// </summary>
        protected virtual IEnumerator RealStartPlay()
        {
            BraneTroCommon.Log(" Real Start Play");

            if (_IsInitTexture == false)
            {
                _IsInitTexture = true;
                if (BraneTroManager.VideoTextureDump != null)
                {
                    UnityEngine.Object.Destroy(BraneTroManager.VideoTextureDump);
                    BraneTroManager.VideoTextureDump = null;
                }
                // The texture being replaced is kept in VideoTextureDump until OnFirstFrameUpdate
                // destroys it. Any older dumped texture is destroyed first, so at most one is
                // kept.
                BraneTroManager.VideoTextureDump = _VideoTexture;
                _VideoTexture = new Texture2D(TextureWidth, TextureHeight, TextureFormat.ARGB32, false);
                // Apply uploads the empty texture to the GPU before its native pointer is taken
                // below.
                _VideoTexture.Apply();
            }

            IntPtr androidSurface = GALVETIX_Media_Surface(_VideoTexture.GetNativeTexturePtr(), TextureWidth, TextureHeight);
            // A zero handle means the surface is not ready yet, so it is asked for again each frame.
            while (androidSurface == IntPtr.Zero)
            {
                yield return 0;
                androidSurface = GALVETIX_Media_Surface(_VideoTexture.GetNativeTexturePtr(), TextureWidth, TextureHeight);
            }
            // The method id is looked up on the player's Java class. The signature takes one
            // Surface and returns void.
            IntPtr setSurfaceMethodId = AndroidJNI.GetMethodID(StormPlayer.GetRawClass(), "setSurface", "(Landroid/view/Surface;)V");
            jvalue[] parms = new jvalue[1];
            parms[0] = new jvalue();
            parms[0].l = androidSurface;
            BraneTroCommon.Log("setSurface");
            AndroidJNI.CallVoidMethod(StormPlayer.GetRawObject(), setSurfaceMethodId, parms);
            BraneTroCommon.Log("init succeed");
            // Event 104 is sent after the Surface is attached. The BFGPUPlusPlayer override does
            // not send it.
            GL.IssuePluginEvent(104);
            StartCoroutine("CallPluginAtEndOfFrames");
            StartCoroutine("OnFirstFrameUpdate");

            if (IsAutoStart)
            {
                // Playback resumes only if no Pause arrived while the Surface was pending.
                if (CurrentState != MEDIAPLAYER_STATE.PAUSED)
                {
                    Resume();
                }
            }
        }


        /// <summary>
        /// Stops the frame event loop and the subtitle polling before stopping the Java player.
        /// base.Stop sets STOPPED only when a player existed.
        /// </summary>
        void Call_Stop()
        {
            if (StormPlayer == null)
            {
                return;
            }
            StopCoroutine("CallPluginAtEndOfFrames");
            CancelInvoke("UpdateSubTitle");

            base.Stop();
            StormPlayer.Call("stop");
        }

        void Call_Pause()
        {
            if (StormPlayer == null)
            {
                return;
            }
            StormPlayer.Call("pause");
        }

        void Call_Resume()
        {
            if (StormPlayer == null)
            {
                return;
            }
            StormPlayer.Call("start");
        }

        void Call_Seek(int iSeek)
        {
            if (StormPlayer == null)
            {
                return;
            }

            StormPlayer.Call("seekTo", iSeek);
        }

        /// <summary>
        /// Sends plugin event 101 after each frame's rendering while a player exists. A zero width
        /// or height skips the event but keeps the loop running. The loop ends when Call_Destroy
        /// clears StormPlayer or when Call_Stop stops it by name.
        /// </summary>
        IEnumerator CallPluginAtEndOfFrames()
        {
            while (StormPlayer != null)
            {
                // Wait until all frame rendering is done
                yield return new WaitForEndOfFrame();
                if (TextureWidth != 0 && TextureHeight != 0)
                {
                    GL.IssuePluginEvent(101);
                }
            }
        }

        int Call_GetSeekPosition()
        {
            if (StormPlayer == null)
            {
                return 0;
            }
            return StormPlayer.Call<int>("getCurrentPosition");
        }

        int Call_GetDuration()
        {
            if (StormPlayer == null)
            {
                return 0;
            }

            return StormPlayer.Call<int>("getDuration");
        }
        int Call_GetWidth()
        {
            if (StormPlayer == null)
            {
                return 0;
            }

            BraneTroCommon.Log("GetVideoWidth" + StormPlayer.Call<int>("getVideoWidth"));
            return StormPlayer.Call<int>("getVideoWidth");
        }
        int Call_GetHeight()
        {
            if (StormPlayer == null)
            {
                return 0;
            }
            BraneTroCommon.Log("GetVideoHeight" + StormPlayer.Call<int>("getVideoHeight"));
            return StormPlayer.Call<int>("getVideoHeight");
        }


        /// <summary>
        /// Parses the parameter stored by the latest IBPlayer.OnInfo call, then adds the MoviePath
        /// set by the latest Play.
        /// </summary>
        void Call_InitSubTitle()
        {
            UnityEngine.Debug.LogWarning("initSubTitlePlug");

            SubTitleUtils.Instance.parseSubtitle(_InfoParam);
            SubTitleUtils.Instance.addSubtitlePlug(MoviePath);
        }

        /// <summary>
        /// Any earlier repeat is cancelled first so only one runs. UpdateSubTitle then fires at
        /// once and every 0.5 s after that.
        /// </summary>
        void Call_SetSubTitleIndex(int index)
        {
            SubTitleUtils.Instance.setSubTitleIndex(StormPlayer, index);

            CancelInvoke("UpdateSubTitle");
            InvokeRepeating("UpdateSubTitle", 0.0f, 0.5f);
        }

        /// <summary>
        /// Text is forwarded only while IsPlaying is true, so nothing is sent before the first
        /// frame or while paused. A null result or the string "NULL" means there is no line to
        /// show.
        /// </summary>
        void UpdateSubTitle()
        {
            //根据播放进度获取字幕
            if (!IsPlaying)
            {
                return;
            }

            string lyric = SubTitleUtils.Instance.getSubTitleText(StormPlayer);
            if (lyric == null || lyric == "NULL")
            {
                return;
            }

            if (OnUpdateSubtitleTextCallBack != null)
            {
                OnUpdateSubtitleTextCallBack(lyric);
            }
        }


        #endregion

    }

    /// <summary>
    /// A Java callback proxy for the player listener. Most callbacks only store a state, error code
    /// or info in the player, and IBPlayer.Update later turns those into events. onSeekToComplete
    /// is the exception: it invokes OnSeekComplateCallBack directly.
    /// </summary>
    public class BraneTroListener : AndroidJavaProxy
    {
        protected IBPlayer braneTro;
        private int _PtrAdress;
        private byte[] _Buffer;
        private int _Stride;
        private int _SelfStride;

        public BraneTroListener(BFCPUPlayer player)
            : base("com.storm.smart.play.call.BaofengPlayerListener")
        {
            this.braneTro = player;
        }

        public virtual void onPrepared(AndroidJavaObject stormPlayer)
        {
            BraneTroCommon.Log("onPrepared base");
            braneTro.CurrentState = IBPlayer.MEDIAPLAYER_STATE.READY;
        }

        public virtual void onCompletion(AndroidJavaObject stormPlayer)
        {
            BraneTroCommon.Log("onCompletion base");
            braneTro.CurrentState = IBPlayer.MEDIAPLAYER_STATE.END;
        }

        /// <summary>
        /// The code is stored before the state, so Update reports this code when it sees ERROR.
        /// </summary>
        public virtual void onError(AndroidJavaObject stormPlayer, int What)
        {
            BraneTroCommon.Log("onError " + What);
            braneTro.ErrorCode = What;
            braneTro.CurrentState = IBPlayer.MEDIAPLAYER_STATE.ERROR;
        }

        /// <summary>
        /// Always lets the Java player start.
        /// </summary>
        public virtual bool canStart()
        {
            return true;
        }

        /// <summary>
        /// Every case of the switch only breaks, so each code reaches braneTro.OnInfo unchanged and
        /// is kept there for the next Update.
        /// </summary>
        public virtual void onInfo(AndroidJavaObject stormPlayer, int what, object extra)
        {
            BraneTroCommon.Log("OnInfo: what:" + what + " extra:" + extra);
            switch (what)
            {
                case 701:
                case 703:
                case 711:
                    break;
                case 704:
                case 712:
                case 720:
                    break;
                case 713:
                    break;
                case 801:
                    break;
                case 802:
                    break;
                case 803:
                    break;
                case 1000:
                    break;
                case 1001:
                    break;
                case 1013:
                    break;
                case 1014:
                    break;
                case 1015:
                    break;
                case 1016:
                    break;
                case 1021:
                    break;
                case 901:
                    break;
                case 1023:
                    break;
                default:
                    break;
            }
            braneTro.OnInfo(what, extra);
        }

        public virtual void onSeekToComplete(AndroidJavaObject bfAndroidPlayer)
        {
            if (braneTro.OnSeekComplateCallBack != null)
            {
                braneTro.OnSeekComplateCallBack();
            }
        }
    }
}
