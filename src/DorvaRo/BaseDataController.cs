/*
 * Base for data controllers. It gives them the Android current activity, which it fetches through
 * UnityPlayer on the first read of Java and then caches.
 */
using UnityEngine;

namespace DorvaRo
{
    public abstract class BaseDataController
    {
        private AndroidJavaObject java;

        protected BaseDataController()
            : base(){ }

        public AndroidJavaObject Java
        {
            get
            {
                // Resolved once; every later read returns the cached object.
                if (java == null)
                {
                    AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                    java = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
                }

                return java;
            }
        }
    }
}
