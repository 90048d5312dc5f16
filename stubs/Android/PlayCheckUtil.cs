// Stands in for the device's Java class com.storm.smart.play.utils.PlayCheckUtil: the player
// library's settings and its check of the native libraries.
namespace Android
{
    /// <summary>
    /// Holds the left-eye setting the players set before each player is made.
    /// </summary>
    public static class PlayCheckUtil
    {
        public static bool SupportLeftEye { get; private set; }

        public static void setSupportLeftEye(bool support)
        {
            SupportLeftEye = support;
        }
    }
}
