// Stands in for the Unity engine: UnityEngine.SystemInfo, with plain values of a headset.
namespace UnityEngine
{
    /// <summary>
    /// The device's facts: fixed plain values.
    /// </summary>
    public sealed class SystemInfo
    {
        public static string deviceModel
        {
            get { return "Stand-in VR Headset"; }
        }

        public static int graphicsMemorySize
        {
            get { return 1024; }
        }

        public static int systemMemorySize
        {
            get { return 3072; }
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
