/*
 * Derives from the CPU player and changes two steps. The Java player is created with the integer
 * 3. RealStartPlay binds the texture Surface as the base does, but it sends no plugin event 104
 * and resumes whenever auto-start is on. Loading, stopping, subtitles and the per-frame event loop
 * are all inherited.
 */
using System;
using UnityEngine;
using System.Collections;

namespace AlvoMex
{
    public class BFGPUPlusPlayer : BFCPUPlayer
    {

        /// <summary>
        /// Follows the same steps as BFCPUPlayer.Call_Create and then calls SetVideoId, so the
        /// listener is attached before the video id is sent.
        /// </summary>
        protected override void CreatePlayer()
        {
            AndroidJavaClass playerCheckViewUtilClass = new AndroidJavaClass("com.storm.smart.play.utils.PlayCheckUtil");
            playerCheckViewUtilClass.CallStatic("setSupportLeftEye", true);

            var callback = new BraneTroListener(this);

            StormPlayer = new AndroidJavaClass("com.storm.smart.play.call.PlayerWithoutSurfaceFactory").CallStatic<AndroidJavaObject>("createPlayer", AndroidUtility.Current(), 3, true);
            BraneTroCommon.Log("BFGPUPlusPlayer");
            StormPlayer.Call("setListener", callback);
            BraneTroCommon.Log("setListener");

            SetVideoId();
        }

        /// <summary>
        /// This version runs instead of the base one because Call_Play starts the coroutine by
        /// name, which reaches this override.
        /// </summary>
        protected override IEnumerator RealStartPlay()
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
                BraneTroManager.VideoTextureDump = _VideoTexture;
                _VideoTexture = new Texture2D(TextureWidth, TextureHeight, TextureFormat.ARGB32, false);
                _VideoTexture.Apply();
            }
            // A zero handle means the surface is not ready yet, so it is asked for again each frame.
            IntPtr androidSurface = BFCPUPlayer.GALVETIX_Media_Surface(_VideoTexture.GetNativeTexturePtr(), TextureWidth, TextureHeight);
            while (androidSurface == IntPtr.Zero)
            {
                yield return 0;
                androidSurface = BFCPUPlayer.GALVETIX_Media_Surface(_VideoTexture.GetNativeTexturePtr(), TextureWidth, TextureHeight);
            }
            IntPtr setSurfaceMethodId = AndroidJNI.GetMethodID(StormPlayer.GetRawClass(), "setSurface", "(Landroid/view/Surface;)V");
            jvalue[] parms = new jvalue[1];
            parms[0] = new jvalue();
            parms[0].l = androidSurface;
            BraneTroCommon.Log("setSurface");
            AndroidJNI.CallVoidMethod(StormPlayer.GetRawObject(), setSurfaceMethodId, parms);
            BraneTroCommon.Log("init succeed");
            StartCoroutine("CallPluginAtEndOfFrames");
            StartCoroutine("OnFirstFrameUpdate");

            // The state is not checked here, so a Pause made while the Surface was pending is
            // followed by this Resume.
            if (IsAutoStart)
            {
                Resume();
            }
        }

        public override void SetVideoId()
        {
            if (_roundId != 0)
            {
                string info = _roundId.ToString();
                StormPlayer.Call("setVideoID", info);

                BraneTroCommon.Log(">setVideoID: "+ info);
            }
        }

    }
}
