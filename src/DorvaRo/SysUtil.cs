namespace DorvaRo
{
    /// <summary>
    /// Time conversions for the frame pacing in Main.
    /// </summary>
    public static class SysUtil
    {
        /// <summary>
        /// DateTime ticks (100 ns) to milliseconds.
        /// </summary>
        public static float TickToMilliSec(long tick)
        {
            return tick / 10000f;
        }

        /// <summary>
        /// The frame rate that a frame time in milliseconds gives, as whole frames per second.
        /// </summary>
        public static string MilliSecToFps(float milliSec)
        {
            return ((int)(1000f / milliSec)).ToString();
        }
    }
}
