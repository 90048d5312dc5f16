// Stands in for the device's Java class com.storm.smart.core.P2PProxy: the peer-to-peer stream
// service. This device has no peer network, so no task starts.
namespace Android
{
    public class P2PProxy
    {
        public static P2PProxy createInstance(object activity)
        {
            return new P2PProxy();
        }

        public void p2pInit()
        {
        }

        public void p2pUninit()
        {
        }

        /// <summary>
        /// -1: the stream cannot be had without a peer network.
        /// </summary>
        public int p2pStartPlay(string url)
        {
            return -1;
        }

        public void p2pStopPlay()
        {
        }

        public int p2pGetSpeed(int taskId)
        {
            return 0;
        }
    }
}
