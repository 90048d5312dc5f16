// Stands in for the engine's Java class com.unity3d.player.UnityPlayer on the device: the
// program's activity (currentActivity).
namespace Android
{
    /// <summary>
    /// Holds the running activity.
    /// </summary>
    public static class UnityPlayer
    {
        private static readonly UnityPlayerActivity _activity = new UnityPlayerActivity();

        public static UnityPlayerActivity currentActivity
        {
            get { return _activity; }
        }
    }
}
