/*
 * Wraps a Java-side P2P proxy through Unity's JNI bridge and keeps a state number and task id
 * beside it, so each call can return early without touching Java. P2PState is 0 before Init and
 * after P2PUnInit, 1 once the proxy exists or after a stop, and 2 after P2PStartPlay. P2PTaskId is
 * -1 whenever no task is held. The expected order is P2PInit, P2PStartPlay, polling P2PGetSpeed,
 * P2PStopPlay, then P2PUnInit.
 */
using UnityEngine;

namespace AlvoMex
{
    public class AndroidP2PServices : IP2PServices
    {
        AndroidJavaObject _P2PServices;
        int P2PTaskId;
        int P2PState;  //0不支持 1初始化未开始播放任务 2正在p2p任务

        void Awake()
        {
        }

        protected override void Init()
        {

            _P2PServices = new AndroidJavaClass("com.storm.smart.core.P2PProxy").CallStatic<AndroidJavaObject>("createInstance", AndroidUtility.Current());
            Debug.LogWarning("create p2p Instance");
            P2PState = 1;
        }

        public override void P2PInit()
        {
            if (_P2PServices == null)
            {
                Init();
            }
            // The id is cleared before the proxy call, so P2PActive and P2PGetSpeed report nothing
            // until P2PStartPlay runs again.
            P2PTaskId = -1;
            if (_P2PServices != null)
            {
                _P2PServices.Call("p2pInit");
                P2PState = 1;
            }
        }
        public override void P2PUnInit()
        {
            if (P2PState <= 0)
                return;

            if (_P2PServices != null)
            {
                _P2PServices .Call("p2pUninit");
            }
            P2PState = 0;
            // Dropping the reference makes the next P2PInit build a new proxy through Init.
            _P2PServices = null;
        }
        public override int P2PStartPlay(string qstp)
        {
            if (P2PState <= 0)
                return -1;

            if (_P2PServices != null)
            {
                // The returned id is stored as given. A negative id still sets state 2, but
                // P2PActive stays false because it also needs an id of 0 or more.
                P2PTaskId = _P2PServices.Call<int>("p2pStartPlay", qstp);
                P2PState = 2;
            }
            return P2PTaskId;
        }

        public override void P2PStopPlay()
        {
            if (P2PState <= 0)
                return;

            P2PTaskId = -1;
            if (_P2PServices != null)
            {
                _P2PServices.Call("p2pStopPlay");
                P2PState = 1;
            }
        }

        public override bool P2PActive()
        {
            return P2PState > 1 && P2PTaskId >= 0;
        }
        public override int P2PGetSpeed()
        {
            if (P2PTaskId < 0 || _P2PServices == null || P2PState <= 0)
                return 0;

            int ret = _P2PServices.Call<int>("p2pGetSpeed",P2PTaskId);
            return ret;
        }

    }
}
