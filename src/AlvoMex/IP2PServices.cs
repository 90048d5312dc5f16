using UnityEngine;

namespace AlvoMex
{
    public class IP2PServices : MonoBehaviour
    {

        private static IP2PServices _Instance = null;
        public static IP2PServices Instance
        {

            get
            {
                if (_Instance == null)
                {
                    _Instance = (IP2PServices)FindObjectOfType(typeof(IP2PServices));
                    if (_Instance == null)
                    {
                        GameObject makerObj = new GameObject("Global");
#if UNITY_IOS && !UNITY_EDITOR
                _Instance = makerObj.AddComponent<IOSP2PServices>();
#elif UNITY_ANDROID && !UNITY_EDITOR
                        _Instance = makerObj.AddComponent<AndroidP2PServices>();
#elif UNITY_EDITOR  
                _Instance = makerObj.AddComponent<EditorP2PServices>();

#endif
                        _Instance.Init();
                    }

                }
                return _Instance;
            }

        }

        protected virtual void Init()
        {
        }

        public virtual void P2PInit()
        {

        }
        public virtual void P2PUnInit()
        {
        }
        public virtual int P2PStartPlay(string qstp)
        {
            return 0;
        }

        public virtual void P2PStopPlay()
        {

        }

        public virtual int P2PGetSpeed()
        {
            return 0;
        }

        public virtual bool P2PActive()
        {
            return false;
        }

    }

}
