/*
 * A variant of BFGPUPlusPlayer that changes only how the Java player is created: createPlayer gets
 * the integer 1 instead of 3, and the video id is sent right after. Texture binding, auto-start
 * and all playback controls come from BFGPUPlusPlayer and BFCPUPlayer.
 */
using UnityEngine;

namespace AlvoMex
{
    public class BFGPUPlayer : BFGPUPlusPlayer
    {

        protected override void CreatePlayer()
        {
            AndroidJavaClass playerCheckViewUtilClass = new AndroidJavaClass("com.storm.smart.play.utils.PlayCheckUtil");
            playerCheckViewUtilClass.CallStatic("setSupportLeftEye", true);

            var callback = new BraneTroListener(this);

            StormPlayer = new AndroidJavaClass("com.storm.smart.play.call.PlayerWithoutSurfaceFactory").CallStatic<AndroidJavaObject>("createPlayer", AndroidUtility.Current(), 1, true);
            BraneTroCommon.Log("BFGPUPlayer");
            StormPlayer.Call("setListener", callback);
            BraneTroCommon.Log("setListener");

            SetVideoId();
        }

        public override void SetVideoId()
        {
            if (_roundId != 0)
            {
                string info = _roundId.ToString();
                StormPlayer.Call("setVideoID", info);

                BraneTroCommon.Log(">setVideoID: " + info);
            }
        }

    }
}
