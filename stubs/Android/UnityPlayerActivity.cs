// Stands in for the program's Android activity on the device (what UnityPlayer.currentActivity
// gives): its package name and running code on its UI thread.
using UnityEngine;

namespace Android
{
    /// <summary>
    /// The activity the program runs in.
    /// </summary>
    public class UnityPlayerActivity
    {
        /// <summary>
        /// The program's package name.
        /// </summary>
        public string getPackageName()
        {
            return "com.velnelor.mj";
        }

        /// <summary>
        /// Runs the code at once: the device has one thread for its interface.
        /// </summary>
        public void runOnUiThread(AndroidJavaRunnable runnable)
        {
            if (runnable != null)
            {
                runnable();
            }
        }
    }
}
