// Stands in for the Unity engine: UnityEngine.Screen, the display size of the Android stand-in.
namespace UnityEngine
{
    /// <summary>
    /// The display: the device's screen size in pixels.
    /// </summary>
    public sealed class Screen
    {
        public static int width
        {
            get { return Android.Device.ScreenWidth; }
        }

        public static int height
        {
            get { return Android.Device.ScreenHeight; }
        }
    }
}
