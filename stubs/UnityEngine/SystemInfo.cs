// Stands in for the Unity engine: UnityEngine.SystemInfo: the device's model and memory come from
// the Android stand-in, the graphics facts are plain values of a headset.
namespace UnityEngine
{
    /// <summary>
    /// The device's facts.
    /// </summary>
    public sealed class SystemInfo
    {
        public static string deviceModel
        {
            get { return Android.Device.Model; }
        }

        public static int graphicsMemorySize
        {
            get { return 1024; }
        }

        public static int systemMemorySize
        {
            get { return Android.Device.MemorySize; }
        }

        public static int graphicsPixelFillrate
        {
            get { return -1; }
        }

        public static int graphicsShaderLevel
        {
            get { return 50; }
        }

        public static int processorCount
        {
            get { return 8; }
        }
    }
}
